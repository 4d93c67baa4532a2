// Stand-in for Windows.UI.Xaml.Controls.ItemsPanelTemplate. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public sealed class ItemsPanelTemplate : FrameworkTemplate
    {
    }
}
