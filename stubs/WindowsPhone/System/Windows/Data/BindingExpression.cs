// Stand-in for Silverlight's System.Windows.Data.BindingExpression: carries a Binding out (source look-up, path walk with change
// notification, converter, two-way updates: the shared StandIn.Xaml.Core.BindingCore).
namespace System.Windows.Data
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
