// Stand-in for Windows Phone's Microsoft.Phone.Controls.LongListSelectorLayoutMode.
namespace Microsoft.Phone.Controls
{
    public enum LongListSelectorLayoutMode
    {
        List = 0,
        Grid = 1,
    }
}
