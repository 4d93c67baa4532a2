// Stand-in for System.Data.Linq.Mapping.AssociationAttribute (LINQ to SQL on Windows Phone).
using System;

namespace System.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class AssociationAttribute : Attribute
    {
        public string Name { get; set; }

        public string Storage { get; set; }

        public string ThisKey { get; set; }

        public string OtherKey { get; set; }

        public bool IsForeignKey { get; set; }
    }
}
