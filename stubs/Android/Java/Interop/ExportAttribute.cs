// Stand-in for Xamarin.Android's Java.Interop.ExportAttribute (exposes a method to Java, e.g. for android:onClick).
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute()
        {
        }

        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
