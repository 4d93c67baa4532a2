/*
 * An ImageView that loads its image from a URL through Picasso, using placeholder and error
 * drawables and an optional transformation. Setting ImageUrl or Transformation reloads the image
 * at once, using whatever placeholder, error image and callback are set at that moment. The public
 * constructors read the MvvmCross source attribute and the view's own attributes. When the
 * clickOpacity attribute is true, the view dims while it is pressed or moved and goes back to full
 * opacity on any other touch action.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Cirrious.MvvmCross.Binding.Droid.ResourceHelpers;
using Nokia.Music.Droid.Backgroundaudio;
using Squareup.Picasso;
using System;
using Cirrious.CrossCore.Core;
using Android.Views;

namespace Nokia.Music.Client.Droid.UIControls
{
    class CacheImageView : ImageView
    {
        private ICallback _callback;
        private Context _context;
        private int _errorImage;
        private string _imageUrl;
        private int _placeHolder;
        private bool _clickOpacity;
        private ITransformation _transformation;

        public CacheImageView(Context context)
            : base(context)
        {
            this.Initialize(context);
        }

        public CacheImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            this.Initialize(context, attrs);
        }

        public CacheImageView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            this.Initialize(context, attrs);
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java instance; it skips Initialize, so all
        /// fields keep their defaults.
        /// </summary>
        protected CacheImageView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public string ImageUrl
        {
            get
            {
                return this._imageUrl;
            }

            set
            {
                this._imageUrl = value;
                this.LoadImage(value);
            }
        }

        public ITransformation Transformation
        {
            get
            {
                return this._transformation;
            }

            set
            {
                this._transformation = value;
                // Reloads with the current URL so the new transformation takes effect at once.
                this.LoadImage(this.ImageUrl);
            }
        }

        /// <summary>
        /// Affects only later loads, because the callback is passed to Picasso only when LoadImage
        /// runs.
        /// </summary>
        public void SetImageCallback(ICallback callback)
        {
            this._callback = callback;
        }

        /// <summary>
        /// The transformation is disposed along with the view, so a transformation instance must
        /// not stay in use by another view after this one is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._callback = null;
                if (this._transformation != null)
                {
                    this._transformation.Dispose();
                }

                this._transformation = null;
            }

            base.Dispose(disposing);
        }

        protected void Initialize(
            Context context,
            IAttributeSet attributes = null)
        {
            this._context = context;
            this.ApplyBinding(attributes);
            this.ReadCustomAttributes(attributes);
        }

        private void ApplyBinding(IAttributeSet attrs = null)
        {
            // Reads the MvvmCross ImageView styleable group and uses only the source binding
            // attribute, whose string value becomes ImageUrl and starts a load.
            var typedArray = this._context.ObtainStyledAttributes(attrs, MvxSingleton<IMvxAndroidBindingResource>.Instance.ImageViewStylableGroupId);
            int count = typedArray.IndexCount;
            for (int i = 0; i < count; ++i)
            {
                int attr = typedArray.GetIndex(i);

                if (attr == MvxSingleton<IMvxAndroidBindingResource>.Instance.SourceBindId)
                {
                    this.ImageUrl = typedArray.GetString(attr);
                }
            }

            // Recycle hands the TypedArray back to the system, so it must not be read after this
            // call.
            typedArray.Recycle();
        }

        private void LoadImage(string imageUri)
        {
            var target = Picasso.With(this._context).LoadEx(imageUri);
            // A transformation is applied only when one is set. Into passes the current callback,
            // which may still be null.
            if (this._transformation != null)
            {
                target.Transform(this._transformation);
            }

            target.Placeholder(this._placeHolder)
                .Error(this._errorImage)
                .Into(this, this._callback);
        }

        // Read the custom attributes for the widget
        private void ReadCustomAttributes(IAttributeSet attrs = null)
        {
            var typedArray = this._context.ObtainStyledAttributes(attrs, Resource.Styleable.CacheImageView);
            // Both images fall back to the same drawable.
            this._placeHolder = typedArray.GetResourceId(Resource.Styleable.CacheImageView_placeHolder, Resource.Drawable.image_placeholder);
            this._errorImage = typedArray.GetResourceId(Resource.Styleable.CacheImageView_errorImage, Resource.Drawable.image_placeholder);
            // Defaults to false, so touch dimming happens only when the layout asks for it.
            this._clickOpacity = typedArray.GetBoolean(Resource.Styleable.CacheImageView_clickOpacity, false);

            typedArray.Recycle();
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (this._clickOpacity)
            {
                // An alpha of 102 out of 255 is about 40% opacity while the finger is down or
                // moving. Up, Cancel and all other actions restore 255.
                if (e.Action == MotionEventActions.Down || e.Action == MotionEventActions.Move)
                {
                    this.SetAlpha(102);
                }
                else
                {
                    this.SetAlpha(255);
                }
            }

            // The base handler still runs, so click and touch handling are the same with or
            // without dimming.
            return base.OnTouchEvent(e);
        }
    }
}
