// Stand-in for Windows Phone's Microsoft.Phone.Controls.SupportedPageOrientation.
namespace Microsoft.Phone.Controls
{
    public enum SupportedPageOrientation
    {
        Portrait = 1,
        Landscape = 2,
        PortraitOrLandscape = 3,
    }
}
