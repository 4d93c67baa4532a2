// Stand-in for System.Data.Linq.Mapping.ColumnAttribute (LINQ to SQL on Windows Phone).
using System;

namespace System.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ColumnAttribute : Attribute
    {
        public ColumnAttribute()
        {
            CanBeNull = true;
        }

        public string Name { get; set; }

        public string Storage { get; set; }

        public string DbType { get; set; }

        public string Expression { get; set; }

        public bool IsPrimaryKey { get; set; }

        public bool IsDbGenerated { get; set; }

        public bool IsVersion { get; set; }

        public bool IsDiscriminator { get; set; }

        public bool CanBeNull { get; set; }

        public UpdateCheck UpdateCheck { get; set; }
    }
}
