// Stand-in for System.Data.Linq.DataContext (LINQ to SQL on Windows Phone): the database file named by the connection
// string ("isostore:/file.sdf" is a file in the application's isolated store), its tables, change tracking and
// SubmitChanges. The file is a SQLite database (see StandIn.DataLinq).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn.DataLinq;

namespace System.Data.Linq
{
    public class DataContext : IDisposable
    {
        private readonly Dictionary<Type, object> _tables = new Dictionary<Type, object>();
        private readonly ChangeConflictCollection _conflicts = new ChangeConflictCollection();

        public DataContext(string fileOrConnection)
        {
            DatabasePath = IsolatedStore.PathOf(fileOrConnection);
            Tracker = new EntityTracker(this);
            DeferredLoadingEnabled = true;
            ObjectTrackingEnabled = true;
        }

        internal string DatabasePath { get; private set; }

        internal EntityTracker Tracker { get; private set; }

        public DataLoadOptions LoadOptions { get; set; }

        public bool DeferredLoadingEnabled { get; set; }

        public bool ObjectTrackingEnabled { get; set; }

        public TextWriter Log { get; set; }

        public ChangeConflictCollection ChangeConflicts
        {
            get { return _conflicts; }
        }

        public Table<TEntity> GetTable<TEntity>()
            where TEntity : class
        {
            lock (_tables)
            {
                object table;
                if (!_tables.TryGetValue(typeof(TEntity), out table))
                {
                    EntityMeta.For(typeof(TEntity));
                    table = new Table<TEntity>(this);
                    _tables[typeof(TEntity)] = table;
                }

                return (Table<TEntity>)table;
            }
        }

        public ITable GetTable(Type type)
        {
            var method = typeof(DataContext).GetMethod("GetTable", Type.EmptyTypes).MakeGenericMethod(type);
            return (ITable)method.Invoke(this, null);
        }

        /// <summary>The entity types of this context: the element types of its Table&lt;T&gt; members.</summary>
        internal IEnumerable<EntityMeta> MappedTables()
        {
            const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var memberTypes = GetType().GetProperties(Flags).Select(p => p.PropertyType)
                .Concat(GetType().GetFields(Flags).Select(f => f.FieldType));
            return memberTypes
                .Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Table<>))
                .Select(t => EntityMeta.For(t.GetGenericArguments()[0]))
                .Distinct()
                .ToList();
        }

        public bool DatabaseExists()
        {
            return File.Exists(DatabasePath) && new FileInfo(DatabasePath).Length > 0;
        }

        public void CreateDatabase()
        {
            if (DatabaseExists())
            {
                throw new InvalidOperationException("Database '" + Path.GetFileName(DatabasePath) + "' already exists.");
            }

            using (var session = new SqliteSession(DatabasePath))
            {
                session.Begin();
                foreach (var meta in MappedTables())
                {
                    session.Execute(meta.CreateTableSql());
                    foreach (var index in meta.CreateIndexSql())
                    {
                        session.Execute(index);
                    }
                }

                SchemaInfo.Write(session, 0);
                session.Commit();
            }
        }

        public void DeleteDatabase()
        {
            if (!File.Exists(DatabasePath))
            {
                throw new InvalidOperationException("Database '" + Path.GetFileName(DatabasePath) + "' does not exist.");
            }

            File.Delete(DatabasePath);
        }

        public void SubmitChanges()
        {
            SubmitChanges(ConflictMode.FailOnFirstConflict);
        }

        public void SubmitChanges(ConflictMode failureMode)
        {
            Tracker.SubmitChanges(failureMode);
        }

        public ChangeSet GetChangeSet()
        {
            return Tracker.GetChangeSet();
        }

        public void Refresh(RefreshMode mode, object entity)
        {
            var entities = entity as IEnumerable;
            if (entities != null && !(entity is string))
            {
                Tracker.Refresh(mode, entities);
            }
            else
            {
                Tracker.Refresh(mode, new[] { entity });
            }
        }

        public void Refresh(RefreshMode mode, params object[] entities)
        {
            Tracker.Refresh(mode, entities);
        }

        public void Refresh(RefreshMode mode, IEnumerable entities)
        {
            Tracker.Refresh(mode, entities);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
