// Stand-in for System.Data.Linq.Mapping.InheritanceMappingAttribute (LINQ to SQL on Windows Phone).
using System;

namespace System.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class InheritanceMappingAttribute : Attribute
    {
        public object Code { get; set; }

        public Type Type { get; set; }

        public bool IsDefault { get; set; }
    }
}
