using System;
using Android.Support.V4.View;
using Android.Views;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    internal class ZoomOutPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
    {
        /// <summary>
        /// Position 0 is the centred page, -1 is one full page to the left, and 1 is one full page
        /// to the right.
        /// </summary>
        public void TransformPage(View page, float position)
        {
            int pageWidth = page.Width;
            int pageHeight = page.Height;

            if (position < -1)
            { // [-Infinity,-1)
                // This page is way off-screen to the left.
                page.Alpha = 0;

            }
            else if (position <= 1)
            { // [-1,1]
                // Modify the default slide transition to shrink the page as well
                float scaleFactor = Math.Max(.85f, 1 - Math.Abs(position));
                // Scale reaches its 0.85 floor once |position| is 0.15 or more. At that point each
                // margin is 7.5% of the page size, for example 60 px for an 800 px height.
                float verticalMargin = pageHeight * (1 - scaleFactor) / 2;
                float horizontalMargin = pageWidth * (1 - scaleFactor) / 2;
                if (position < 0)
                {
                    // The offset pulls a shrunken page back toward the centre on both sides, using
                    // the vertical margin to ease the shift.
                    page.TranslationX = (horizontalMargin - verticalMargin / 2);
                }
                else
                {
                    page.TranslationX = (-horizontalMargin + verticalMargin / 2);
                }

                // Scale the page down (between .85 and 1)
                page.ScaleX = scaleFactor;
                page.ScaleY = scaleFactor;

                // Fade the page relative to its size.
                page.Alpha = (.5f + (scaleFactor - .85f) / (1 - .85f) * (1 - .5f));

            }
            else
            { // (1,+Infinity]
                // This page is way off-screen to the right.
                page.Alpha = 0;
            }
        }
    }
}
