// Stand-in for Silverlight's System.Windows.Data.RelativeSourceMode.
namespace System.Windows.Data
{
    public enum RelativeSourceMode
    {
        TemplatedParent = 1,
        Self = 2,
    }
}
