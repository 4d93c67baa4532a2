using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using Squareup.Picasso;

namespace GarvaTo.Droid.UIControls
{
    /// <summary>
    /// Image view that loads its URL through the app's image cache, with placeholder and error
    /// images read from its attributes and an optional dimming while pressed.
    /// </summary>
    public class CacheImageView : ImageView, ICallback
    {
        private const int PressedAlpha = 102;
        private const int FullAlpha = 255;

        private string _imageUrl;
        private int _placeHolder;
        private int _errorImage;
        private bool _clickOpacity;
        private ITransformation _transformation;
        private ICallback _callback;

        public CacheImageView(Context context)
            : base(context)
        {
        }

        public CacheImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            ReadAttributes(context, attrs);
        }

        public CacheImageView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            ReadAttributes(context, attrs);
        }

        protected CacheImageView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public string ImageUrl
        {
            get { return _imageUrl; }
            set
            {
                _imageUrl = value;
                LoadImage(value);
            }
        }

        /// <summary>
        /// Setting a transformation reloads the current image with it.
        /// </summary>
        public ITransformation Transformation
        {
            get { return _transformation; }
            set
            {
                _transformation = value;
                if (_imageUrl != null)
                {
                    LoadImage(_imageUrl);
                }
            }
        }

        /// <summary>Raised when an image could not be loaded.</summary>
        public event EventHandler FailureLoad;

        /// <summary>Raised when an image has been loaded and shown.</summary>
        public event EventHandler SuccessLoad;

        public void SetImageCallback(ICallback callback)
        {
            _callback = callback;
        }

        public virtual void OnSuccess()
        {
            _callback?.OnSuccess();
            SuccessLoad?.Invoke(this, EventArgs.Empty);
        }

        public virtual void OnError()
        {
            _callback?.OnError();
            FailureLoad?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows one of the app's drawables in place of a loaded image.
        /// </summary>
        public void LoadImage(int resourceId)
        {
            _imageUrl = null;
            Mvx.Resolve<IImageCacheEngineHolder>().CacheEngine.Load(resourceId).Into(this, this);
        }

        protected virtual void LoadImage(string imageUri)
        {
            var request = Mvx.Resolve<IImageCacheEngineHolder>().CacheEngine.LoadEx(imageUri);
            if (_transformation != null)
            {
                request.Transform(_transformation);
            }

            if (_placeHolder != 0)
            {
                request.Placeholder(_placeHolder);
            }

            if (_errorImage != 0)
            {
                request.Error(_errorImage);
            }

            request.Into(this, this);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (_clickOpacity)
            {
                ImageAlpha = e.Action == MotionEventActions.Down || e.Action == MotionEventActions.Move ? PressedAlpha : FullAlpha;
            }

            return base.OnTouchEvent(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _callback = null;
                _transformation = null;
            }

            base.Dispose(disposing);
        }

        private void ReadAttributes(Context context, IAttributeSet attrs)
        {
            if (attrs == null)
            {
                return;
            }

            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.CacheImageView);
            try
            {
                _placeHolder = a.GetResourceId(Resource.Styleable.CacheImageView_placeHolder, 0);
                _errorImage = a.GetResourceId(Resource.Styleable.CacheImageView_errorImage, _placeHolder);
                _clickOpacity = a.GetBoolean(Resource.Styleable.CacheImageView_clickOpacity, false);
                var source = a.GetString(Resource.Styleable.CacheImageView_src);
                if (!string.IsNullOrEmpty(source))
                {
                    ImageUrl = source;
                }
            }
            finally
            {
                a.Recycle();
            }
        }
    }
}
