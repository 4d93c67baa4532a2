// Stand-in for System.Data.Linq.MemberChangeConflict (LINQ to SQL on Windows Phone).
using System.Reflection;

namespace System.Data.Linq
{
    public sealed class MemberChangeConflict
    {
        internal MemberChangeConflict(MemberInfo member, object currentValue, object originalValue, object databaseValue)
        {
            Member = member;
            CurrentValue = currentValue;
            OriginalValue = originalValue;
            DatabaseValue = databaseValue;
        }

        public MemberInfo Member { get; private set; }

        public object CurrentValue { get; private set; }

        public object OriginalValue { get; private set; }

        public object DatabaseValue { get; private set; }

        public bool IsModified
        {
            get { return !Equals(CurrentValue, OriginalValue); }
        }
    }
}
