// Stand-in for Silverlight's System.Windows.Setter (a style's property value; XAML text values are converted when applied).
namespace System.Windows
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

        internal DependencyProperty ResolveProperty(Type elementType) => (DependencyProperty)StandIn.Xaml.Core.SetterLogic.ResolveProperty(_property, PropertyName, elementType);

        internal object ValueFor(DependencyProperty dp) => StandIn.Xaml.Core.SetterLogic.ValueFor(Value, dp, Platform);

        StandIn.Xaml.Core.PropertyCore StandIn.Xaml.Core.IStyleSetter.ResolveProperty(Type elementType) => ResolveProperty(elementType);

        object StandIn.Xaml.Core.IStyleSetter.ValueFor(StandIn.Xaml.Core.PropertyCore dp) => ValueFor((DependencyProperty)dp);
    }
}
