// Stand-in for the phone toolkit's Microsoft.Phone.Controls.CustomMessageBoxResult.
namespace Microsoft.Phone.Controls
{
    public enum CustomMessageBoxResult
    {
        LeftButton = 0,
        RightButton = 1,
        None = 2,
    }
}
