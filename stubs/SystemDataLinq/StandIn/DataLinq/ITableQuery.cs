// Part of the LINQ to SQL stand-in (no counterpart on the phone): a query built over tables, not yet run.
using System.Linq.Expressions;

namespace StandIn.DataLinq
{
    internal interface ITableQuery
    {
        Expression Expression { get; }
    }
}
