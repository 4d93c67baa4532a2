// Stand-in for Silverlight's System.Windows.Style (setters applied to an element; BasedOn chains).
using System.Collections.Generic;
using System.Windows.Markup;

namespace System.Windows
{
    [ContentProperty("Setters")]
    public sealed class Style : DependencyObject, StandIn.Xaml.Core.IXamlStyle, StandIn.Xaml.Core.IImplicitKeyed
    {
        public Style()
        {
        }

        public Style(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; set; }

        public Style BasedOn { get; set; }

        public SetterBaseCollection Setters { get; } = new SetterBaseCollection();

        public bool IsSealed { get; private set; }

        object StandIn.Xaml.Core.IImplicitKeyed.ImplicitKey => TargetType;

        IEnumerable<StandIn.Xaml.Core.IStyleSetter> StandIn.Xaml.Core.IXamlStyle.StyleSetters => AllSetters();

        public void Seal()
        {
            IsSealed = true;
        }

        internal IEnumerable<Setter> AllSetters()
        {
            if (BasedOn != null)
            {
                foreach (var setter in BasedOn.AllSetters()) yield return setter;
            }
            foreach (var setter in Setters)
            {
                if (setter is Setter s) yield return s;
            }
        }
    }
}
