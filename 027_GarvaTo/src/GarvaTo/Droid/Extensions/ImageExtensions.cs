using Android.App;
using Android.Content;
using Android.Graphics;
using GarvaTo.Features.Extensions;
using Nokia.Music.Types;
using Button = Android.Widget.Button;
using Uri = System.Uri;
using View = Android.Views.View;
using Android.Views;
using Java.Interop;

namespace GarvaTo.Droid.Extensions
{
    public static class ImageExtensions
    {
        #region Fields
        private static readonly bool Upscale;
        private static readonly bool Downscale;
        #endregion

        public static Point ScreenPixelSize { get; private set; }

        /// <summary>
        /// Runs once, on first use, with the display size at that moment; rotating the device later
        /// does not change the choice of scale.
        /// </summary>
        static ImageExtensions()
        {
            IWindowManager windowManager = Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            Point screenPixelSize = new Point();
            windowManager.DefaultDisplay.GetSize(screenPixelSize);
            ScreenPixelSize = screenPixelSize;

            // Widths below 400px use smaller thumbnails and widths above 800px use larger ones;
            // widths from 400 to 800 use the default size.
            if (screenPixelSize.X < 400)
            {
                Downscale = true;
            }
            else if (screenPixelSize.X > 800)
            {
                Upscale = true;
            }
        }

        /// <summary>
        /// Gets a URI for a full width image
        /// </summary>
        /// <returns>the URI</returns>
        public static Uri GetFullWidthImageUri(this ThumbnailSet thumbnailSet)
        {
            if (thumbnailSet != null)
            {
                // Order: the larger image if upscaling, else the smaller if downscaling, else the
                // default size. If the default is missing, the result is null even when other
                // sizes exist.
                if (thumbnailSet.Thumb640Uri != null && Upscale)
                {
                    return thumbnailSet.Thumb640Uri;
                }

                if (thumbnailSet.Thumb200Uri != null && Downscale)
                {
                    return thumbnailSet.Thumb200Uri;
                }

                if (thumbnailSet.Thumb320Uri != null)
                {
                    return thumbnailSet.Thumb320Uri;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a URI for a half width image
        /// </summary>
        /// <returns>the URI</returns>
        public static Uri GetHalfWidthImageUri(this ThumbnailSet thumbnailSet)
        {
            if (thumbnailSet != null)
            {
                if (thumbnailSet.Thumb320Uri != null && Upscale)
                {
                    return thumbnailSet.Thumb320Uri;
                }

                if (thumbnailSet.Thumb100Uri != null && Downscale)
                {
                    return thumbnailSet.Thumb100Uri;
                }

                if (thumbnailSet.Thumb200Uri != null)
                {
                    return thumbnailSet.Thumb200Uri;
                }
            }

            return null;
        }

        /// <summary>
        /// Get a URI for a small image
        /// </summary>
        /// <param name="thumbnailSet">this thumbnail set</param>
        /// <returns>the URI</returns>
        public static Uri GetSmallImageUri(this ThumbnailSet thumbnailSet)
        {
            if (thumbnailSet != null)
            {
                if (thumbnailSet.Thumb200Uri != null && Upscale)
                {
                    return thumbnailSet.Thumb200Uri;
                }

                if (thumbnailSet.Thumb50Uri != null && Downscale)
                {
                    return thumbnailSet.Thumb50Uri;
                }

                if (thumbnailSet.Thumb100Uri != null)
                {
                    return thumbnailSet.Thumb100Uri;
                }
            }

            return null;
        }


        /// <summary>
        /// Calculate a bounding rectangle given a focal point and width aspect ratio.
        /// </summary>
        /// <param name="bitmap">the bitmap</param>
        /// <param name="focalPoint">the focal point</param>
        /// <param name="widthAspectRatio">the aspect ratio</param>
        /// <returns>the rectangle</returns>
        /// <remarks>
        /// Returns a full width rectangle with widthAspectRatio:1 centred on the focal point, kept within the image.
        /// </remarks>
        public static Rect CalculateBoundingRectangle(this Bitmap bitmap, ThumbnailFocalPoint focalPoint, int widthAspectRatio)
        {
            // Arbitrary default on scaled up image. Show the albums/chart cover above the section title in most cases. Upscaling is not ideal anyway.
            focalPoint = focalPoint ?? new ThumbnailFocalPoint(0, 0.35f);
 
            // For example, a 640-wide image with ratio 2 gives a half-height of 160, so the
            // rectangle is 320 tall.
            int heightFromFocalPoint = bitmap.Width / widthAspectRatio / 2;

            int focalPointMinY = heightFromFocalPoint;
            int focalPointMaxY = bitmap.Height - heightFromFocalPoint;

            // The focal Y is a fraction of the height, clamped so the rectangle stays inside the
            // image; 0.35 of 1000 is 350, which lies within 160 to 840. If the image is shorter
            // than the rectangle, the minimum is greater than the maximum.
            int yfocalPoint = (int)(bitmap.Height * focalPoint.Y).Clamp(focalPointMinY, focalPointMaxY);

            return new Rect(0, yfocalPoint - heightFromFocalPoint, bitmap.Width, yfocalPoint + heightFromFocalPoint);
        }
    }
}
