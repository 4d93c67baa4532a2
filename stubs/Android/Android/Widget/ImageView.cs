// Stand-in for android.widget.ImageView (keeps which picture it shows).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class ImageView : Android.Views.View
    {
        private Drawable _drawable;

        public ImageView(Context context) : base(context) { }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var src = attrs?.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "src");
            if (src != null && src.StartsWith("@", StringComparison.Ordinal)) _drawable = new StandIn.Android.ResourceDrawable(StandIn.Android.AndroidHost.Resources?.ResolveReference(src) ?? 0);
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Drawable Drawable
        {
            get { return _drawable; }
        }

        public virtual void SetImageResource(int resId)
        {
            _drawable = resId == 0 ? null : new StandIn.Android.ResourceDrawable(resId);
        }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            _drawable = bm == null ? null : new BitmapDrawable(bm);
        }

        public virtual void SetImageDrawable(Drawable drawable)
        {
            _drawable = drawable;
        }

        public void SetImageURI(Android.Net.Uri uri)
        {
            _drawable = null;
        }

        public ScaleType GetScaleType()
        {
            return _scaleType;
        }

        private ScaleType _scaleType = ScaleType.FitCenter;

        public void SetScaleType(ScaleType scaleType)
        {
            _scaleType = scaleType;
        }

        public void SetColorFilter(Color color)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        public void SetColorFilter(ColorFilter filter)
        {
        }

        public void ClearColorFilter()
        {
        }

        public bool AdjustViewBounds { get; set; }

        public Matrix ImageMatrix { get; set; }

        public int ImageAlpha { get; set; } = 255;

        /// <summary>The deprecated int (0-255) form of ImageAlpha.</summary>
        public void SetAlpha(int alpha)
        {
            ImageAlpha = alpha;
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            private ScaleType()
            {
            }

            public static readonly ScaleType CenterCrop = new ScaleType();
            public static readonly ScaleType FitCenter = new ScaleType();
            public static readonly ScaleType FitXy = new ScaleType();
            public static readonly ScaleType Center = new ScaleType();
            public static readonly ScaleType CenterInside = new ScaleType();
            public static readonly ScaleType Matrix = new ScaleType();
            public static readonly ScaleType FitStart = new ScaleType();
            public static readonly ScaleType FitEnd = new ScaleType();
        }
    
        internal override bool SetFrameCore(int l, int t, int r, int b)
        {
            return SetFrame(l, t, r, b);
        }

        protected virtual bool SetFrame(int l, int t, int r, int b)
        {
            return SetFrameBase(l, t, r, b);
        }
    }
}
