// Part of the LINQ to SQL stand-in (no counterpart on the phone): what the context needs of an EntitySet<T>.
using System;
using System.Collections;

namespace StandIn.DataLinq
{
    internal interface IDeferredEntitySet
    {
        void SetDeferredSource(Func<IEnumerable> source);

        IEnumerable LoadedItems { get; }
    }
}
