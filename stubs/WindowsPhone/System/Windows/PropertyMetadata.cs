// Stand-in for Silverlight's System.Windows.PropertyMetadata (default value and changed callback).
namespace System.Windows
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
