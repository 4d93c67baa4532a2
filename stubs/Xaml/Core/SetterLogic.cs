// Stand-in support: what both hosts' style Setter do: find the property a XAML name stands for ("Text", "(Grid.Row)",
// "Owner.Property") on the styled element's type, and convert a XAML text value to the property's type.
using System;

namespace StandIn.Xaml.Core
{
    internal static class SetterLogic
    {
        public static PropertyCore ResolveProperty(PropertyCore property, string propertyName, Type elementType)
        {
            if (property != null) return property;
            if (string.IsNullOrEmpty(propertyName)) return null;
            string name = propertyName;
            int dot = name.LastIndexOf('.');
            if (dot >= 0)
            {
                var owner = XamlTypeIndex.Find(null, name.Substring(0, dot).TrimStart('('));
                name = name.Substring(dot + 1).TrimEnd(')');
                if (owner != null) return PropertyCore.FindCore(owner, name);
            }
            return PropertyCore.FindCore(elementType, name);
        }

        public static object ValueFor(object value, PropertyCore dp, XamlPlatform platform)
        {
            if (value is string text && dp.PropertyType != typeof(string) && dp.PropertyType != typeof(object))
            {
                return platform.ConvertTo(text, dp.PropertyType);
            }
            return value;
        }
    }
}
