// Stand-in for Silverlight's System.Windows.Data.BindingOperations.
namespace System.Windows.Data
{
    public static class BindingOperations
    {
        public static BindingExpressionBase SetBinding(DependencyObject target, DependencyProperty dp, BindingBase binding)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            if (dp == null) throw new ArgumentNullException(nameof(dp));
            if (!(binding is Binding b)) throw new ArgumentException("Only Binding is supported", nameof(binding));
            return target.SetBindingExpression(dp, new BindingExpression(b));
        }
    }
}
