// Stand-in for Silverlight's System.Windows.Controls.ItemsPanelTemplate.
namespace System.Windows.Controls
{
    public sealed class ItemsPanelTemplate : FrameworkTemplate
    {
    }
}
