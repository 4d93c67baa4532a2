// Stand-in for Windows.UI.Xaml.PropertyMetadata (Windows Runtime) (default value and changed callback).
using System;
namespace Windows.UI.Xaml
{
    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue)
        {
            DefaultValue = defaultValue;
            HasDefault = true;
        }

        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback)
        {
            PropertyChangedCallback = propertyChangedCallback;
        }

        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
        {
            DefaultValue = defaultValue;
            HasDefault = true;
            PropertyChangedCallback = propertyChangedCallback;
        }

        public object DefaultValue { get; }

        public PropertyChangedCallback PropertyChangedCallback { get; }

        internal bool HasDefault { get; }
    }
}
