namespace Nokia.Utilities.UI.Resolution
{
    using System.Windows;

    /// <summary>
    /// This class provide a optimised dimensions for elements on WP8 at runtime.
    /// </summary>
    public class ResolutionHelper
    {
        /// <summary>
        /// Gets the current screen resolution.
        /// </summary>
        public ScreenResolution CurrentResolution
        {
            get
            {
                // WVGA is tested first because a WVGA device has scale factor 100 and would
                // otherwise fall through to HD; any device that is neither WVGA nor WXGA is
                // reported as HD.
                if (this.IsWvga)
                {
                    return ScreenResolution.WVGA;
                }

                if (this.IsWxga)
                {
                    return ScreenResolution.WXGA;
                }

                return ScreenResolution.HD;
            }
        }

        /// <summary>
        /// Gets a value indicating whether current device is a high resolution device.
        /// </summary>
        public bool IsHighResolution
        {
            get
            {
                // True for every scale factor above 100, so WXGA (160) and HD (150) both count as
                // high resolution.
                return Application.Current.Host.Content.ScaleFactor > 100;
            }
        }

        /// <summary>
        /// Gets a value indicating whether current device is a WVGA resolution device.
        /// </summary>
        public bool IsWvga
        {
            get
            {
                // Both the logical height of 800 and a scale factor of 100 must hold; any other
                // pairing is not treated as WVGA.
                return Application.Current.Host.Content.ActualHeight == 800 && Application.Current.Host.Content.ScaleFactor == 100;
            }
        }

        /// <summary>
        /// Gets a value indicating whether current device is a WXGA resolution device.
        /// </summary>
        public bool IsWxga
        {
            get
            {
                // Uses >= rather than ==, so any scale factor of 160 or more is reported as WXGA.
                return Application.Current.Host.Content.ScaleFactor >= 160;
            }
        }

        /// <summary>
        /// Gets a value indicating whether current device is a HD resolution device.
        /// </summary>
        public bool IsHD
        {
            get
            {
                return Application.Current.Host.Content.ScaleFactor == 150;
            }
        }

        /// <summary>
        /// Gets the scaling factor applied to all dimensions for devices on the platform.
        /// A value of 100 is for WVGA. For WXGA devices it's 160 and for a HD device it's 150.
        /// </summary>
        public int ScaleFactor
        {
            get
            {
                return Application.Current.Host.Content.ScaleFactor;
            }
        }

        /// <summary>
        /// Gets the screen size of the device in device specific pixels.
        /// </summary>
        public Windows.Foundation.Size ScreenSize
        {
            get
            {
                // The sizes are fixed per category, not read from the device, so a screen that
                // maps to HD always reports 1080x1920 whatever its real pixel count.
                switch (this.CurrentResolution)
                {
                    case ScreenResolution.HD:
                        return new Windows.Foundation.Size(1080, 1920);
                    case ScreenResolution.WXGA:
                        return new Windows.Foundation.Size(768, 1280);
                    default:
                        return new Windows.Foundation.Size(480, 800);
                }
            }
        }

        /// <summary>
        /// Gets the screen size of the device in display scaled pixels known as device
        /// independent pixels on other platforms.
        /// </summary>
        public Windows.Foundation.Size LogicalScreenSize
        {
            get
            {
                // Logical width and height follow the content's actual size, e.g. 480x800 on WVGA;
                // at scale 160 that is 4.8 times smaller than the 768x1280 physical size in each
                // dimension.
                return new Windows.Foundation.Size(Application.Current.Host.Content.ActualWidth, Application.Current.Host.Content.ActualHeight);
            }
        }
    }
}
