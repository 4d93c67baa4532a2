// Stand-in for Silverlight's System.Windows.Data.BindingExpressionBase.
namespace System.Windows.Data
{
    public abstract class BindingExpressionBase : Expression
    {
    }
}
