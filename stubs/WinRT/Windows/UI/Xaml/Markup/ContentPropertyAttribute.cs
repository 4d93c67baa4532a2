// Stand-in for Windows.UI.Xaml.Markup.ContentPropertyAttribute. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Markup
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
