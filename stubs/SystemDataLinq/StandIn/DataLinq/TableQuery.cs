// Part of the LINQ to SQL stand-in (no counterpart on the phone): a query over tables; runs when enumerated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace StandIn.DataLinq
{
    internal sealed class TableQuery<T> : IOrderedQueryable<T>, ITableQuery
    {
        private readonly TableQueryProvider _provider;

        public TableQuery(TableQueryProvider provider, Expression expression)
        {
            _provider = provider;
            Expression = expression;
        }

        public Expression Expression { get; private set; }

        public Type ElementType
        {
            get { return typeof(T); }
        }

        public IQueryProvider Provider
        {
            get { return _provider; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)_provider.Enumerate(Expression, typeof(T))).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
