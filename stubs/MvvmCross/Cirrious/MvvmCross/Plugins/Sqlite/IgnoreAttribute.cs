// Stand-in for Cirrious.MvvmCross.Plugins.Sqlite.IgnoreAttribute (MvvmCross Sqlite plugin). It derives from the
// SQLite.Net attribute of the same name, which the plugin's connection reads.
using System;

namespace Cirrious.MvvmCross.Plugins.Sqlite
{
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : global::SQLite.Net.Attributes.IgnoreAttribute
    {
    }
}
