/*
 * Bit flags for opening a SQLite connection, combined with bitwise OR, for example ReadWrite |
 * Create.
 */
using System;
using SQLite;

#pragma warning disable 1591 // Ignore missing XML comment warnings

namespace SQLite 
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
        /// <summary>
        /// ProtectionCompleteUntilFirstUserAuthentication equals the first two protection values
        /// ORed together, so choose only one protection value.
        /// </summary>
        ProtectionComplete = 0x00100000, 
        ProtectionCompleteUnlessOpen = 0x00200000, 
        ProtectionCompleteUntilFirstUserAuthentication = 0x00300000, 
        ProtectionNone = 0x00400000
    }
}
