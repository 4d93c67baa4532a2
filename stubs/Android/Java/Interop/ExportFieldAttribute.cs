// Stand-in for Xamarin.Android's Java.Interop.ExportFieldAttribute (a static method exposed as a Java field, e.g. CREATOR).
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportFieldAttribute : Attribute
    {
        public ExportFieldAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
