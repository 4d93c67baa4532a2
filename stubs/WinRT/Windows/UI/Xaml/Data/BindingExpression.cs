// Stand-in for Windows.UI.Xaml.Data.BindingExpression (Windows Runtime): carries a Binding out (source look-up, path walk with change
// notification, converter, two-way updates: the shared StandIn.Xaml.Core.BindingCore).
namespace Windows.UI.Xaml.Data
{
    public class BindingExpression : BindingExpressionBase
    {
        internal BindingExpression(Binding binding)
        {
            Spec = binding;
        }

        public Binding ParentBinding => (Binding)Spec;
    }
}
