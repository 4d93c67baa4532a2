// Stand-in for Silverlight's System.Windows.Controls.ClickMode.
namespace System.Windows.Controls
{
    public enum ClickMode
    {
        Release = 0,
        Press = 1,
        Hover = 2,
    }
}
