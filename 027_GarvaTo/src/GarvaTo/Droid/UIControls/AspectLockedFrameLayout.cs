/*
 * Sizes a FrameLayout so its content area keeps a fixed width-to-height ratio taken from a "W:H"
 * layout attribute. The attribute constructor parses that text once into a double. OnMeasure then
 * derives one dimension from the other, with padding excluded, and hands exact specs to the base
 * measure. Without a usable ratio the layout measures like a plain FrameLayout.
 */
using System;
using System.Globalization;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarvaTo.Features.Utilities.Logging;
using Java.Lang;

namespace GarvaTo.Droid.UIControls
{
    /// <summary>
    /// Locks the aspect ratio of child items to a specified value (defaults to a specified ratio)
    /// See: http://stackoverflow.com/questions/10211674/how-to-keep-a-view-a-specified-aspect-ratio
    /// </summary>
    public class AspectLockedFrameLayout : FrameLayout
    {
        /// <summary>
        /// Width divided by height, so "16:9" gives about 1.778. It stays 0 when the view is built
        /// without attributes or when parsing fails, and OnMeasure treats 0 as no ratio.
        /// </summary>
        private double _aspectRatio;

        public AspectLockedFrameLayout(Context context) : base(context)
        {
        }

        public AspectLockedFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.AspectLockedFrameLayout);

            string aspectRatio = null;
            try
            {
                aspectRatio = a.GetString(Resource.Styleable.AspectLockedFrameLayout_aspectRatio);
                if (!string.IsNullOrEmpty(aspectRatio))
                {
                    var ratio = aspectRatio.Split(':');
                    // Invariant culture makes text like "1.5:1" parse the same in any locale. Text
                    // without a colon makes ratio[1] throw, and the catch below logs that.
                    _aspectRatio = System.Convert.ToDouble(ratio[0], CultureInfo.InvariantCulture) / System.Convert.ToDouble(ratio[1], CultureInfo.InvariantCulture);
                }
            }
            catch (System.Exception e)
            {
                Logger.Warning(this, "Could not parse '{0}' as an aspect ratio (e.g. 16:9): {1}", aspectRatio, e);
            }
            finally
            {
                // Runs on success and on failure, so the styled attribute array is always
                // returned.
                a.Recycle();
            }
}

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var aspectRatio = _aspectRatio;
            // Ratios under 0.01, including the unset 0, skip locking entirely.
            if (aspectRatio < 0.01)
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
                return;
            }

            var width = MeasureSpec.GetSize(widthMeasureSpec);
            var height = MeasureSpec.GetSize(heightMeasureSpec);
            
            // With both sizes zero there is nothing to derive the other dimension from.
            if (width == 0 && height == 0)
            {
                throw new IllegalArgumentException("Both width and height cannot be zero -- watch out for scrollable containers");
            }

            var horizontalPadding = PaddingLeft + PaddingRight;
            var verticalPadding = PaddingTop + PaddingBottom;
            
            // The ratio applies to the content area: width 1100 with 10 px of padding on each side
            // locks 1080 px of content.
            width -= horizontalPadding;
            height -= verticalPadding;

            // Height takes priority. When it is positive and the derived width fits the available
            // width, width is derived from it. For example, height 900 at 16:9 gives width 1600.
            // Otherwise height is derived from width.
            if (height > 0 && (width <= 0 || height * aspectRatio <= width))
            {
                width = (int)(height * aspectRatio);
            }
            else
            {
                // For example, width 1080 at 16:9 gives height (int)607.5 = 607, because the cast
                // truncates.
                height = (int)(width / aspectRatio);
            }

            width += horizontalPadding;
            height += verticalPadding;
            // Exact specs make the base measure settle on the locked size.
            base.OnMeasure(MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
        }
    }
}
