// Stand-in for System.Data.Linq.Table<TEntity> (LINQ to SQL on Windows Phone): a queryable table of a DataContext.
// Queries run as LINQ to objects over the rows read from the database file when the query is enumerated.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using StandIn.DataLinq;

namespace System.Data.Linq
{
    public sealed class Table<TEntity> : IQueryable<TEntity>, ITable, ILoadableTable
        where TEntity : class
    {
        private readonly DataContext _context;
        private readonly TableQueryProvider _provider;

        internal Table(DataContext context)
        {
            _context = context;
            _provider = new TableQueryProvider();
        }

        public DataContext Context
        {
            get { return _context; }
        }

        public Type ElementType
        {
            get { return typeof(TEntity); }
        }

        public Expression Expression
        {
            get { return Expression.Constant(this); }
        }

        public IQueryProvider Provider
        {
            get { return _provider; }
        }

        IEnumerable ILoadableTable.Load()
        {
            return _context.Tracker.LoadAll(EntityMeta.For(typeof(TEntity))).OfType<TEntity>().ToList();
        }

        Type ILoadableTable.ElementType
        {
            get { return typeof(TEntity); }
        }

        public void InsertOnSubmit(TEntity entity)
        {
            _context.Tracker.InsertOnSubmit(entity);
        }

        public void InsertAllOnSubmit<TSubEntity>(IEnumerable<TSubEntity> entities)
            where TSubEntity : TEntity
        {
            foreach (var entity in entities.ToList())
            {
                InsertOnSubmit(entity);
            }
        }

        public void DeleteOnSubmit(TEntity entity)
        {
            _context.Tracker.DeleteOnSubmit(entity);
        }

        public void DeleteAllOnSubmit<TSubEntity>(IEnumerable<TSubEntity> entities)
            where TSubEntity : TEntity
        {
            foreach (var entity in entities.ToList())
            {
                DeleteOnSubmit(entity);
            }
        }

        void ITable.InsertOnSubmit(object entity)
        {
            InsertOnSubmit((TEntity)entity);
        }

        void ITable.InsertAllOnSubmit(IEnumerable entities)
        {
            foreach (var entity in entities.Cast<TEntity>().ToList())
            {
                InsertOnSubmit(entity);
            }
        }

        void ITable.DeleteOnSubmit(object entity)
        {
            DeleteOnSubmit((TEntity)entity);
        }

        void ITable.DeleteAllOnSubmit(IEnumerable entities)
        {
            foreach (var entity in entities.Cast<TEntity>().ToList())
            {
                DeleteOnSubmit(entity);
            }
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return ((IEnumerable<TEntity>)((ILoadableTable)this).Load()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return "Table(" + typeof(TEntity).Name + ")";
        }
    }
}
