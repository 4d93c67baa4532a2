using System;
using Android.Support.V4.View;
using Android.Views;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Page effect: pages left of the current one stay fixed while the page coming in from the
    /// right fades and grows into place.
    /// </summary>
    public class DepthPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
    {
        private const float MinScaleX = 0.85f;

        private const float ScaleXMultiplier = 1 - MinScaleX;

        public void TransformPage(View page, float position)
        {
            int pageWidth = page.Width;

            if (position < -1.0f)
            {
                // We are to the left of the current page
                page.Alpha = 0;
            }
            else if (position <= 0.0f)
            {
                // We are on the current page
                page.Alpha = 1;
                page.TranslationX = 0;
                page.ScaleX = 1;
                page.ScaleY = 1;
            }
            else if (position <= 1.0f)
            {
                // We are to the right of the current page
                page.Alpha = 1 - position;
                // Cancels the ViewPager's own scroll offset so the incoming page stays under the
                // current one rather than sliding.
                page.TranslationX = pageWidth * -position;

                // Scale the page down (between MIN_SCALE and 1)
                float scaleFactor = MinScaleX + ScaleXMultiplier * (1 - Math.Abs(position));
                page.ScaleX = scaleFactor;
                page.ScaleY = scaleFactor;
            }
            else
            {
                // We are to the right of the current view so make it transparent
                page.Alpha = 0;
            }
        }
    }
}
