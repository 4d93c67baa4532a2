/*
 * Works out layout heights for artist seeds from the display width, reading the screen size from
 * the first context passed in and caching it for later calls.
 */
using Android.Content;
using System.Drawing;
using Android.Util;

namespace GarvaTo.Droid
{
    public class ScreenHelper
    {
        private static Size _displaySize = Size.Empty;

        private static void InitializeDisplayMatricsIfNeeded(Context context)
        {
            // The size is read only while it is still empty; later calls reuse it even if a
            // different context is passed.
            if (_displaySize.IsEmpty)
            {
                _displaySize.Width = context.Resources.DisplayMetrics.WidthPixels;
                _displaySize.Height = context.Resources.DisplayMetrics.HeightPixels;
            }
        }

        public static int GetArtistSeedsHeight(Context context)
        {            
            InitializeDisplayMatricsIfNeeded(context);
            // Divides before multiplying: a 1080-pixel width gives 1080 / 3 = 360, times 2 = 720;
            // a width of 1000 gives 333 * 2 = 666.
            return _displaySize.Width / 3 * 2;
        }        

        public static int GetArtistSeedsFullHeight(Context context)
        {            
            InitializeDisplayMatricsIfNeeded(context);
            return _displaySize.Width;
        }
    }
}
