// Stand-in for android.view.Display (the stand-in screen).
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    public class Display : Java.Lang.Object
    {
        public int Width
        {
            get { return StandIn.Android.Screen.WidthPixels; }
        }

        public int Height
        {
            get { return StandIn.Android.Screen.HeightPixels; }
        }

        public void GetSize(Point outSize)
        {
            outSize.X = Width;
            outSize.Y = Height;
        }

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = Width;
            outMetrics.HeightPixels = Height;
            outMetrics.Density = StandIn.Android.Screen.Density;
        }

        public SurfaceOrientation Rotation
        {
            get { return SurfaceOrientation.Rotation0; }
        }
    
        public void GetRealMetrics(DisplayMetrics outMetrics)
        {
            GetMetrics(outMetrics);
        }
    }
}
