// Stand-in for Microsoft.Phone.Data.Linq.DatabaseSchemaUpdater (Windows Phone LINQ to SQL schema changes): queues
// tables, columns and indexes to add and the new schema version; Execute applies them in one transaction.
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Microsoft.Phone.Data.Linq.Mapping;
using System.Reflection;
using StandIn.DataLinq;

namespace Microsoft.Phone.Data.Linq
{
    public sealed class DatabaseSchemaUpdater
    {
        private readonly DataContext _context;
        private readonly string _path;
        private readonly List<Action<SqliteSession>> _steps = new List<Action<SqliteSession>>();
        private int _version;

        internal DatabaseSchemaUpdater(DataContext context, string path)
        {
            _context = context;
            _path = path;
            using (var session = new SqliteSession(path))
            {
                _version = SchemaInfo.Read(session);
            }
        }

        public int DatabaseSchemaVersion
        {
            get { return _version; }
            set { _version = value; }
        }

        public DataContext Context
        {
            get { return _context; }
        }

        public void AddTable<T>()
        {
            var meta = EntityMeta.For(typeof(T));
            _steps.Add(session =>
            {
                session.Execute(meta.CreateTableSql());
                foreach (var index in meta.CreateIndexSql())
                {
                    session.Execute(index);
                }
            });
        }

        public void AddColumn<T>(string columnPropertyName)
        {
            var meta = EntityMeta.For(typeof(T));
            var column = meta.Column(columnPropertyName);
            if (column == null)
            {
                throw new InvalidOperationException(string.Format("{0} has no column {1}.", typeof(T).Name, columnPropertyName));
            }

            _steps.Add(session =>
            {
                if (!session.ColumnsOf(meta.TableName).Contains(column.Name))
                {
                    session.Execute("ALTER TABLE " + meta.QuotedTable + " ADD COLUMN " + column.Declaration(false, false));
                }
            });
        }

        public void AddIndex<T>(string indexName)
        {
            var meta = EntityMeta.For(typeof(T));
            var index = meta.Indexes.FirstOrDefault(i => i.Name == indexName);
            if (index == null)
            {
                throw new InvalidOperationException(string.Format("{0} has no index {1}.", typeof(T).Name, indexName));
            }

            _steps.Add(session => session.Execute(meta.CreateIndexSql(index, indexName)));
        }

        public void AddAssociation<T>(string associationPropertyName)
        {
            // Associations are resolved when they are read; there is nothing to store for them.
        }

        public void Execute()
        {
            using (var session = new SqliteSession(_path))
            {
                session.Begin();
                foreach (var step in _steps)
                {
                    step(session);
                }

                SchemaInfo.Write(session, _version);
                session.Commit();
            }

            _steps.Clear();
        }
    }
}
