// Stand-in for Silverlight's System.Windows.Ink.Stroke.
namespace System.Windows.Ink
{
    public sealed class Stroke : DependencyObject
    {
    }
}
