/*
 * An image view that scales its image to cover its bounds, centres it horizontally and shifts it
 * vertically so that a focal point sits at the vertical centre wherever the image edges allow. The
 * focal point comes from XML attributes or the FocalPoint property, with a shared default as the
 * fallback. The matrix is rebuilt when the frame changes and when a drawable is set, but only with
 * the Matrix scale type and once a frame exists.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Nokia.Music.Types;

namespace GarvaTo.Droid.UIControls
{
    internal class FocusableCacheImageView : CacheImageView
    {
        /// <summary>
        /// A Y of 0.35 places the point about a third of the way down the image; a missing x or y
        /// attribute takes the matching value from here.
        /// </summary>
        private static ThumbnailFocalPoint _defaultFocalPoint = new ThumbnailFocalPoint(0, 0.35f);
        private ThumbnailFocalPoint _focalPoint;
        private bool _frameIsSet;

        public ThumbnailFocalPoint FocalPoint
        {
            get { return _focalPoint ?? _defaultFocalPoint; }
            set { _focalPoint = value; }
        }

        public FocusableCacheImageView(Context context)
            : base(context)
        {
        }

        public FocusableCacheImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            ExtractAttrbutes(context, attrs);
        }

        public FocusableCacheImageView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            ExtractAttrbutes(context, attrs);
        }

        protected FocusableCacheImageView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        private void ExtractAttrbutes(Context context, Android.Util.IAttributeSet attrs)
        {
            TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.FocusableCacheImageView);
            try
            {
                _focalPoint = new ThumbnailFocalPoint(
                    a.GetFloat(Resource.Styleable.FocusableCacheImageView_x, _defaultFocalPoint.X),
                    a.GetFloat(Resource.Styleable.FocusableCacheImageView_y, _defaultFocalPoint.Y));
            }
            finally
            {
                a.Recycle();
            }
        }

        protected override bool SetFrame(int l, int t, int r, int b)
        {
            bool changed = base.SetFrame(l, t, r, b);
            if (changed)
            {
                _frameIsSet = true;
                // ignore very small images which may be an 'empty' image placeholder
                if (Drawable != null && Drawable.IntrinsicWidth > 5)
                {
                    SetupMatrix(r - l, b - t, Drawable);
                }
            }

            return changed;
        }

        private void SetupMatrix(int width, int height, Drawable drawable)
        {
            // only need to set up matrix when we are scaling
            if (GetScaleType() != ScaleType.Matrix || !_frameIsSet)
            {
                return;
            }
            using (Matrix matrix = new Matrix())
            {
                int iw = drawable.IntrinsicWidth;
                int ih = drawable.IntrinsicHeight;
                // figure out our scale
                float scale = Math.Max((float)height / (float)ih, (float)width / (float)iw);

                // figure out how much we need to translate on the y axis
                const float halfHeight = 0.5f;
                // The scale is the larger of the two ratios, so the scaled image height is at
                // least the view height, and yMinTranslate is therefore never greater than
                // yMaxTranslate.
                float yMinTranslate = height * halfHeight;
                float yMaxTranslate = (ih * scale) - (height * halfHeight);
                float yTranslate = ih * FocalPoint.Y * scale;
                // Example: a 200x100 view and a 100x100 image give scale 2, bounds 50 and 150,
                // yTranslate 70 and a shift of -20, which puts the focal row at the view's centre;
                // a point nearer an edge is held back so that no blank band shows.
                float yClampedTranslate = yMinTranslate - yTranslate.Clamp(yMinTranslate, yMaxTranslate);

                // Apply our scaling and focal point
                matrix.SetTranslate(-iw / 2.0f, 0);
                matrix.PostScale(scale, scale, 0, 0);
                matrix.PostTranslate(width / 2.0f, yClampedTranslate);
                ImageMatrix = matrix;
            }
        }

        public override void SetImageDrawable(Drawable drawable)
        {
            if (drawable == null)
            {
                return;
            }
            if (drawable.IntrinsicWidth > 5)
            {
                // If no frame has been set yet, SetupMatrix returns at once, and SetFrame builds
                // the matrix later from the real bounds.
                SetupMatrix(Width, Height, drawable);
            }

            base.SetImageDrawable(drawable);
        }
    }
}
