// Stand-in for Silverlight's System.Windows.DependencyProperty (registry of properties with metadata; the shared part is
// StandIn.Xaml.Core.PropertyCore).
using StandIn.Xaml.Core;

namespace System.Windows
{
    public class DependencyProperty : PropertyCore
    {
        private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata, bool attached)
            : base(name, propertyType, ownerType, metadata != null && metadata.HasDefault, metadata?.DefaultValue, attached)
        {
            Metadata = metadata;
        }

        internal PropertyMetadata Metadata { get; }

        public PropertyMetadata GetMetadata(Type forType) => Metadata;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return Add(new DependencyProperty(name, propertyType, ownerType, typeMetadata, false));
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return Add(new DependencyProperty(name, propertyType, ownerType, defaultMetadata, true));
        }

        /// <summary>Finds the property registered by a type or its bases under that name (running their static constructors first).</summary>
        internal static DependencyProperty Find(Type type, string name) => FindCore(type, name) as DependencyProperty;

        internal override void RaiseChangedCallback(ObjectCore owner, object oldValue, object newValue)
        {
            Metadata?.PropertyChangedCallback?.Invoke((DependencyObject)owner, new DependencyPropertyChangedEventArgs(this, oldValue, newValue));
        }
    }
}
