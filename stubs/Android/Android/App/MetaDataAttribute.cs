// Stand-in for Xamarin.Android's Android.App.MetaDataAttribute (a manifest meta-data entry).
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public string Value { get; set; }
        public string Resource { get; set; }
    }
}
