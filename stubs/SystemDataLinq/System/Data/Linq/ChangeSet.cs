// Stand-in for System.Data.Linq.ChangeSet (LINQ to SQL on Windows Phone).
using System.Collections.Generic;

namespace System.Data.Linq
{
    public sealed class ChangeSet
    {
        internal ChangeSet(IList<object> inserts, IList<object> updates, IList<object> deletes)
        {
            Inserts = inserts;
            Updates = updates;
            Deletes = deletes;
        }

        public IList<object> Inserts { get; private set; }

        public IList<object> Updates { get; private set; }

        public IList<object> Deletes { get; private set; }

        public override string ToString()
        {
            return string.Format("{{Inserts: {0}, Deletes: {1}, Updates: {2}}}", Inserts.Count, Deletes.Count, Updates.Count);
        }
    }
}
