using Android.Content;
using System.Drawing;
using Android.Util;
using Android.Views;

namespace Nokia.Music.Client.Droid
{
    /// <summary>
    /// Sizes derived from the display width, read once and cached for the process.
    /// </summary>
    public class ScreenHelper
    {
        /// <summary>
        /// Filled from the first context passed in and never refreshed afterwards, so later size or
        /// orientation changes are not reflected.
        /// </summary>
        private static Size _displaySize = Size.Empty;

        private static void InitializeDisplayMatricsIfNeeded(Context context)
        {
            // A display reporting 0 for both width and height leaves the cache empty, so it is
            // read again on the next call.
            if (_displaySize.IsEmpty)
            {
                _displaySize.Width = context.Resources.DisplayMetrics.WidthPixels;
                _displaySize.Height = context.Resources.DisplayMetrics.HeightPixels;
            }
        }

        public static int GetArtistSeedsHeight(Context context)
        {            
            InitializeDisplayMatricsIfNeeded(context);
            // Integer division happens first. Width 1080 gives 720; width 1000 gives 333*2 = 666.
            return _displaySize.Width / 3 * 2;
        }        

        /// <summary>
        /// The same height, with the display read through the window manager.
        /// </summary>
        public static int GetArtistSeedsHeight(IWindowManager windowManager)
        {
            if (_displaySize.IsEmpty)
            {
                var metrics = new DisplayMetrics();
                windowManager.DefaultDisplay.GetMetrics(metrics);
                _displaySize.Width = metrics.WidthPixels;
                _displaySize.Height = metrics.HeightPixels;
            }

            return _displaySize.Width / 3 * 2;
        }

        public static int GetArtistSeedsFullHeight(Context context)
        {            
            InitializeDisplayMatricsIfNeeded(context);
            return _displaySize.Width;
        }
    }
}
