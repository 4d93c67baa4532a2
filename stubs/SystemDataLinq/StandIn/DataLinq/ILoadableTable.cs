// Part of the LINQ to SQL stand-in (no counterpart on the phone): a table whose rows can be read for a query.
using System;
using System.Collections;

namespace StandIn.DataLinq
{
    internal interface ILoadableTable
    {
        Type ElementType { get; }

        IEnumerable Load();
    }
}
