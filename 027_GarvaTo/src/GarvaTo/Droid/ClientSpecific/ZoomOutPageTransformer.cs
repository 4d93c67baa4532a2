using System;
using Android.Support.V4.View;
using Android.Views;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Page effect: neighbouring pages shrink to 85% and fade while being pulled back toward the
    /// centre.
    /// </summary>
    class ZoomOutPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
    {
        private const float MinScale = 0.85f;
        private const float MinAlpha = 0.5f;

        public void TransformPage(View page, float position)
        {
            var pageWidth = page.Width;
            var pageHeight = page.Height;

            if (position < -1.0f)
            {
                // We are to the left of the current page
                page.Alpha = 0;
            }
            else if (position <= 1.0f)
            {
                // We are on the current page or to the right
                float scaleFactor = Math.Max(MinScale, 1 - Math.Abs(position));
                float vertMargin = pageHeight * (1 - scaleFactor) / 2f;
                float horzMargin = pageWidth * (1 - scaleFactor) / 2f;

                // Work out the position - either centred or moving to 
                // left or to right
                if (position < 0)
                {
                    // Shifts shrunken pages back toward the centre; e.g. a 1000x1600 page at scale
                    // 0.85 moves by 75 - 60 = 15.
                    page.TranslationX = horzMargin - vertMargin / 2;
                }
                else
                {
                    page.TranslationX = -horzMargin + vertMargin / 2;
                }

                page.ScaleX = scaleFactor;
                page.ScaleY = scaleFactor;

                // At scale 1 this gives 0.5 + 0.15 / 0.15 * 0.5 = 1 and at 0.85 it gives 0.5, so
                // neighbouring pages end at half opacity.
                page.Alpha = MinAlpha + ((scaleFactor - MinScale) / (1 - MinScale) * (1 - MinAlpha));
            }
            else
            {
                // We are to the right of the current view so make it transparent
                page.Alpha = 0;
            }
        }
    }
}
