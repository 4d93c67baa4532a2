// Stand-in for SQLite.Net.Attributes.PrimaryKeyAttribute (SQLite.Net-PCL); read by SQLite.Net.SQLiteConnection.
using System;

namespace SQLite.Net.Attributes
{
    /// <summary>Marks the property stored as the table's primary key.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }
}
