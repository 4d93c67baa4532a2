// Stand-in for SQLite.Net.Attributes.AutoIncrementAttribute (SQLite.Net-PCL); read by SQLite.Net.SQLiteConnection.
using System;

namespace SQLite.Net.Attributes
{
    /// <summary>Marks an integer primary key whose value SQLite assigns on insert.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }
}
