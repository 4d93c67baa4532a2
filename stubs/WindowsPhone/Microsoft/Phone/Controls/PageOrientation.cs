// Stand-in for Windows Phone's Microsoft.Phone.Controls.PageOrientation.
namespace Microsoft.Phone.Controls
{
    [System.Flags]
    public enum PageOrientation
    {
        None = 0,
        Portrait = 1,
        Landscape = 2,
        PortraitUp = 5,
        PortraitDown = 9,
        LandscapeLeft = 18,
        LandscapeRight = 34,
    }
}
