// Stand-in for Windows.UI.Xaml.DependencyObject (Windows Runtime) (property values, change callbacks, bindings, and the element
// tree its elements use: the shared StandIn.Xaml.Core.ObjectCore and ElementCore; UI-thread access).
using StandIn.Xaml.Core;
using Windows.UI.Core;
using Windows.UI.Xaml.Data;

namespace Windows.UI.Xaml
{
    public class DependencyObject : ElementCore<DependencyObject, DependencyProperty, BindingExpression, UIElement>
    {
        protected DependencyObject()
        {
        }

        public CoreDispatcher Dispatcher => Window.Current.Dispatcher;

        internal override XamlPlatform Platform => StandIn.WinRT.WinRtPlatform.Instance;

        internal override PropertyCore DataContextPropertyCore => FrameworkElement.DataContextProperty;

        internal override PropertyCore NamePropertyCore => FrameworkElement.NameProperty;
    }
}
