// Stand-in for Xamarin.Android's Android.Content.ContentProviderAttribute (manifest entry of a content provider).
using System;

namespace Android.Content
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ContentProviderAttribute : Attribute
    {
        public ContentProviderAttribute(string[] authorities)
        {
            Authorities = authorities;
        }

        public string[] Authorities { get; private set; }
        public string Name { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; } = true;
        public bool GrantUriPermissions { get; set; }
        public string Process { get; set; }
    }
}
