// Stand-in for Microsoft.Phone.Data.Linq.Mapping.IndexAttribute (Windows Phone LINQ to SQL index mapping).
using System;

namespace Microsoft.Phone.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IndexAttribute : Attribute
    {
        /// <summary>Comma separated column names, each optionally followed by ASC or DESC.</summary>
        public string Columns { get; set; }

        public string Name { get; set; }

        public bool IsUnique { get; set; }
    }
}
