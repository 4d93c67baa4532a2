// Stand-in for the phone toolkit's Microsoft.Phone.Controls.ListPickerMode.
namespace Microsoft.Phone.Controls
{
    public enum ListPickerMode
    {
        Normal = 0,
        Expanded = 1,
        Full = 2,
    }
}
