// Stand-in for Silverlight's System.Windows.Expression (base of binding expressions).
namespace System.Windows
{
    public abstract class Expression
    {
    }
}
