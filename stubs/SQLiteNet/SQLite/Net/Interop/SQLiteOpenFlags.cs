// Stand-in for SQLite.Net.Interop.SQLiteOpenFlags (SQLite.Net-PCL); the values are SQLite's own open flags.
using System;

namespace SQLite.Net.Interop
{
    [Flags]
    public enum SQLiteOpenFlags
    {
        ReadOnly = 1,
        ReadWrite = 2,
        Create = 4,
        NoMutex = 0x8000,
        FullMutex = 0x10000,
        SharedCache = 0x20000,
        PrivateCache = 0x40000,
    }
}
