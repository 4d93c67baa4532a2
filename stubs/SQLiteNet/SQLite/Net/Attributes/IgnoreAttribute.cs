// Stand-in for SQLite.Net.Attributes.IgnoreAttribute (SQLite.Net-PCL). It derives from sqlite-net-pcl's own
// IgnoreAttribute, which that package finds on derived types too, so the property gets no column.
using System;

namespace SQLite.Net.Attributes
{
    /// <summary>Marks a property that is not stored.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : SQLite.IgnoreAttribute
    {
    }
}
