// Stand-in for Silverlight's System.Windows.DependencyObject (property values, change callbacks, bindings, and the element
// tree its elements use: the shared StandIn.Xaml.Core.ObjectCore and ElementCore; UI-thread access).
using System.Windows.Data;
using System.Windows.Threading;
using StandIn.Xaml.Core;

namespace System.Windows
{
    public class DependencyObject : ElementCore<DependencyObject, DependencyProperty, BindingExpression, UIElement>
    {
        protected DependencyObject()
        {
        }

        public Dispatcher Dispatcher => Deployment.Current.Dispatcher;

        public bool CheckAccess() => Dispatcher.CheckAccess();

        internal override XamlPlatform Platform => StandIn.WindowsPhone.PhonePlatform.Instance;

        internal override PropertyCore DataContextPropertyCore => FrameworkElement.DataContextProperty;

        internal override PropertyCore NamePropertyCore => FrameworkElement.NameProperty;
    }
}
