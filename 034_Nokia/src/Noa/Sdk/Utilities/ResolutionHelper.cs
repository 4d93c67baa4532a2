using System.Windows;
using Microsoft.Phone.Info;

namespace Nokia.Noa.Sdk.Utilities
{
    /// <summary>
    /// The screen resolution class of the phone (one of <see cref="Resolutions"/>), from the physical
    /// screen resolution when the phone reports it (1080 wide is full HD), else from the scale factor
    /// (100 WVGA, 150 720p, 160 WXGA).
    /// </summary>
    internal class ResolutionHelper
    {
        internal string CurrentResolution
        {
            get
            {
                object physical;
                if (DeviceExtendedProperties.TryGetValue("PhysicalScreenResolution", out physical) && physical is Size)
                {
                    if (((Size)physical).Width >= 1080)
                    {
                        return Resolutions.FullHD;
                    }
                }

                int scaleFactor = 100;
                if (Application.Current != null && Application.Current.Host != null && Application.Current.Host.Content != null)
                {
                    scaleFactor = Application.Current.Host.Content.ScaleFactor;
                }

                switch (scaleFactor)
                {
                    case 150:
                        return Resolutions.HD720p;
                    case 160:
                        return Resolutions.WXGA;
                    default:
                        return Resolutions.WVGA;
                }
            }
        }

        internal bool IsFullHD { get { return CurrentResolution == Resolutions.FullHD; } }

        internal bool Is720p { get { return CurrentResolution == Resolutions.HD720p; } }

        internal bool IsWxga { get { return CurrentResolution == Resolutions.WXGA; } }

        internal bool IsWvga { get { return CurrentResolution == Resolutions.WVGA; } }
    }
}
