// Stand-in for System.Data.Linq.ChangeConflictException (LINQ to SQL on Windows Phone).
using System;

namespace System.Data.Linq
{
    public class ChangeConflictException : Exception
    {
        public ChangeConflictException()
            : base("Row not found or changed.")
        {
        }

        public ChangeConflictException(string message)
            : base(message)
        {
        }
    }
}
