// Stand-in for Windows.UI.Xaml.Setter (Windows Runtime) (a style's property value; XAML text values are converted when applied).
using System;
namespace Windows.UI.Xaml
{
    public sealed class Setter : SetterBase, StandIn.Xaml.Core.IStyleSetter
    {
        private DependencyProperty _property;

        public Setter()
        {
        }

        public Setter(DependencyProperty property, object value)
        {
            _property = property;
            Value = value;
        }

        public DependencyProperty Property
        {
            get => _property;
            set => _property = value;
        }

        /// <summary>Property name given in XAML, resolved against the styled element's type.</summary>
        internal string PropertyName { get; set; }

        string StandIn.Xaml.Core.IStyleSetter.PropertyName { set => PropertyName = value; }

        public object Value { get; set; }

        internal DependencyProperty ResolveProperty(Type elementType)
        {
            if (_property != null) return _property;
            if (string.IsNullOrEmpty(PropertyName)) return null;
            string name = PropertyName;
            int dot = name.LastIndexOf('.');
            if (dot >= 0)
            {
                var owner = StandIn.Xaml.XamlTypeIndex.Find(null, name.Substring(0, dot).TrimStart('('));
                name = name.Substring(dot + 1).TrimEnd(')');
                if (owner != null) return DependencyProperty.Find(owner, name);
            }
            return DependencyProperty.Find(elementType, name);
        }

        internal object ValueFor(DependencyProperty dp)
        {
            var value = Value;
            if (value is string text && dp.PropertyType != typeof(string) && dp.PropertyType != typeof(object))
            {
                return StandIn.WinRT.ValueConversion.ConvertTo(text, dp.PropertyType);
            }
            return value;
        }
    }
}
