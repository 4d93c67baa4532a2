// Stand-in for System.Data.Linq.ObjectChangeConflict (LINQ to SQL on Windows Phone): one entity whose row was changed
// or deleted by another context since it was read.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using StandIn.DataLinq;

namespace System.Data.Linq
{
    public sealed class ObjectChangeConflict
    {
        private readonly EntityTracker _tracker;
        private readonly TrackedEntity _entry;

        internal ObjectChangeConflict(EntityTracker tracker, TrackedEntity entry, IList<MemberChangeConflict> memberConflicts)
        {
            _tracker = tracker;
            _entry = entry;
            MemberConflicts = new ReadOnlyCollection<MemberChangeConflict>(memberConflicts);
        }

        public object Object
        {
            get { return _entry.Entity; }
        }

        public bool IsDeleted
        {
            get { return _tracker.IsDeletedInDatabase(_entry); }
        }

        public bool IsResolved { get; private set; }

        public ReadOnlyCollection<MemberChangeConflict> MemberConflicts { get; private set; }

        public void Resolve()
        {
            Resolve(RefreshMode.KeepCurrentValues, false);
        }

        public void Resolve(RefreshMode refreshMode)
        {
            Resolve(refreshMode, false);
        }

        public void Resolve(RefreshMode refreshMode, bool autoResolveDeletes)
        {
            _tracker.Resolve(_entry, refreshMode, autoResolveDeletes);
            IsResolved = true;
        }
    }
}
