/*
 * A FrameLayout that measures itself larger than the size its parent offers, adding a pixel amount
 * to either the width or the height; both the amount and the axis come from layout XML.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.UIControls
{
    public class ExtendedFrameLayout : FrameLayout
    {
        enum ExtendDirection
        {
            Width,
            Height
        }

        /// <summary>
        /// Both fields stay at Width and 0 when the view is built without attributes or when
        /// reading them throws, and the layout then measures at exactly the offered size.
        /// </summary>
        private readonly ExtendDirection _direction;
        private readonly int _extendBy;

        public ExtendedFrameLayout(Context context)
            : base(context)
        {
        }

        public ExtendedFrameLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            TypedArray styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.ExtendedFrameLayout);
            try
            {
                // The integer attribute is cast straight to ExtendDirection, so 0 means Width and
                // 1 means Height.
                int direction = styledAttributes.GetInt(Resource.Styleable.ExtendedFrameLayout_direction, 0);
                _direction = (ExtendDirection) direction;
                _extendBy = styledAttributes.GetDimensionPixelSize(Resource.Styleable.ExtendedFrameLayout_extendBy, 0);
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Exception when extracting attributes: {0}", e);
            }
            finally
            {
                styledAttributes.Recycle();
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int width = MeasureSpec.GetSize(widthMeasureSpec);
            int height = MeasureSpec.GetSize(heightMeasureSpec);

            if (_direction == ExtendDirection.Width)
            {
                width += _extendBy;
            }
            else
            {
                height += _extendBy;
            }

            // Both sizes are forced with Exactly mode, so an offered height of 300 with extendBy
            // 40 measures the children against exactly 340.
            base.OnMeasure(MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
        }
    }
}
