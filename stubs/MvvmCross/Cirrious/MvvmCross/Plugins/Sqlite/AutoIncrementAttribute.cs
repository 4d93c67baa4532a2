// Stand-in for Cirrious.MvvmCross.Plugins.Sqlite.AutoIncrementAttribute (MvvmCross Sqlite plugin). It derives from the
// SQLite.Net attribute of the same name, which the plugin's connection reads.
using System;

namespace Cirrious.MvvmCross.Plugins.Sqlite
{
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : global::SQLite.Net.Attributes.AutoIncrementAttribute
    {
    }
}
