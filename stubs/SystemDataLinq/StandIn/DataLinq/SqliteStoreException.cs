// Part of the LINQ to SQL stand-in (no counterpart on the phone): a storage failure, reported as the DbException the
// phone's database engine raises.
using System;
using System.Data.Common;

namespace StandIn.DataLinq
{
    internal sealed class SqliteStoreException : DbException
    {
        public SqliteStoreException(string message, Exception inner = null)
            : base(message, inner)
        {
        }
    }
}
