// Stand-in for Silverlight's System.Windows.Controls.SelectionMode.
namespace System.Windows.Controls
{
    public enum SelectionMode
    {
        Single = 0,
        Multiple = 1,
        Extended = 2,
    }
}
