// Part of the LINQ to SQL stand-in (no counterpart on the phone): runs a query over tables by reading each table's
// rows and handing the expression to LINQ to objects (EnumerableQuery).
using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;

namespace StandIn.DataLinq
{
    internal sealed class TableQueryProvider : IQueryProvider
    {
        public IQueryable CreateQuery(Expression expression)
        {
            var elementType = ElementTypeOf(expression.Type);
            return (IQueryable)Activator.CreateInstance(typeof(TableQuery<>).MakeGenericType(elementType), this, expression);
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new TableQuery<TElement>(this, expression);
        }

        public object Execute(Expression expression)
        {
            var rewritten = Rewrite(expression);
            return Expression.Lambda<Func<object>>(Expression.Convert(rewritten, typeof(object))).Compile()();
        }

        public TResult Execute<TResult>(Expression expression)
        {
            var rewritten = Rewrite(expression);
            return Expression.Lambda<Func<TResult>>(rewritten).Compile()();
        }

        internal IEnumerable Enumerate(Expression expression, Type elementType)
        {
            var rewritten = Rewrite(expression);
            return (IEnumerable)Activator.CreateInstance(typeof(EnumerableQuery<>).MakeGenericType(elementType), rewritten);
        }

        private static Expression Rewrite(Expression expression)
        {
            return new TableReplacer().Visit(expression);
        }

        private static Type ElementTypeOf(Type sequenceType)
        {
            var enumerable = sequenceType.IsGenericType && sequenceType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>)
                ? sequenceType
                : sequenceType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));
            return enumerable != null ? enumerable.GetGenericArguments()[0] : sequenceType;
        }

        private sealed class TableReplacer : ExpressionVisitor
        {
            protected override Expression VisitConstant(ConstantExpression node)
            {
                var table = node.Value as ILoadableTable;
                if (table != null)
                {
                    var rows = table.Load();
                    var queryable = Queryable.AsQueryable(rows);
                    var typed = typeof(IQueryable<>).MakeGenericType(table.ElementType);
                    return Expression.Constant(queryable, typed);
                }

                var query = node.Value as ITableQuery;
                if (query != null)
                {
                    return Visit(query.Expression);
                }

                return base.VisitConstant(node);
            }
        }
    }
}
