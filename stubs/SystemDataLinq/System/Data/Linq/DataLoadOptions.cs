// Stand-in for System.Data.Linq.DataLoadOptions (LINQ to SQL on Windows Phone). Associations load on first use
// here, so the options are only recorded.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace System.Data.Linq
{
    public sealed class DataLoadOptions
    {
        private readonly List<LambdaExpression> _loadWith = new List<LambdaExpression>();

        public void LoadWith<T>(Expression<Func<T, object>> expression)
        {
            _loadWith.Add(expression);
        }

        public void LoadWith(LambdaExpression expression)
        {
            _loadWith.Add(expression);
        }

        public void AssociateWith<T>(Expression<Func<T, object>> expression)
        {
            _loadWith.Add(expression);
        }
    }
}
