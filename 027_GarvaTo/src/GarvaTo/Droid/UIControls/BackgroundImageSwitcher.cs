/*
 * Shows a background image by loading it into the hidden CacheImageView child of this
 * ViewSwitcher, then flipping to that child once it reports success or failure and raising
 * BackgroundImageDisplayed. Setting ImageUrl starts a load through AssignImage, and the first
 * attachment to a window repeats that load. ClearImage loads a drawable resource the same way.
 * Recommendation images are blurred and saturated.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using GarvaTo.Droid.UIControls.ImageViewControl;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.ViewModels;
using System;
using Android.Views;

namespace GarvaTo.Droid.UIControls
{
    public class BackgroundImageSwitcher : ViewSwitcher
    {
        /// <summary>
        /// Blur radius and saturation used only for Recommendation images; other images get blur 0
        /// and the transformation's default saturation.
        /// </summary>
        private const int ImageBlur = 5;
        private const int ImageSaturation = 2;
        /// <summary>
        /// Last image set through ImageUrl, null after ClearImage. The load handlers only flip
        /// views when this is non-null or a clear is pending.
        /// </summary>
        private BackgroundImage _imageUrl;
        private Context _context;
        /// <summary>
        /// Set by ClearImage so its load still flips views though _imageUrl is null; reset by the
        /// load handlers and by AssignImage.
        /// </summary>
        private bool _imageCleared;
        public event EventHandler BackgroundImageDisplayed;

        public BackgroundImageSwitcher(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _context = context;
            // Repeats the assignment once the view is attached, for an ImageUrl set before that.
            ViewAttachedToWindow += EnsureImageIsAssigned;
        }

        public BackgroundImageSwitcher(Context context) : base(context)
        { }

        protected BackgroundImageSwitcher(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }

        public BackgroundImage ImageUrl
        {
            get
            {
                return _imageUrl;
            }

            set
            {
                // Null is ignored, as is a value equal to the current one, so setting null never
                // clears the image; ClearImage does that.
                if (value != null && _imageUrl != value)
                {
                    _imageUrl = value;
                    AssignImage(_imageUrl);
                }
            }
        }

        private CacheImageView NextImageView
        {
            // NextView is the child that ShowNext will reveal, the one now hidden; the cast needs
            // every child to be a CacheImageView.
            get { return (CacheImageView)NextView; }
        }

        /// <summary>
        /// A failed load is handled exactly like a success: the switcher still flips and raises the
        /// event.
        /// </summary>
        private void ImageCacheOnFailureLoad(object sender, EventArgs eventArgs)
        {
            if (_imageUrl != null || _imageCleared)
            {
                _imageCleared = false;
                ShowNext();
                BackgroundImageDisplayed.SafeInvoke(this, new EventArgs());
            }
        }

        private void ImageCacheOnSuccessLoad(object sender, EventArgs eventArgs)
        {
            if (_imageUrl != null || _imageCleared)
            {
                _imageCleared = false;
                ShowNext();
                BackgroundImageDisplayed.SafeInvoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Loading into the hidden child keeps the current image on screen until the new one
        /// finishes, when a handler calls ShowNext.
        /// </summary>
        public void AssignImage(BackgroundImage backgroundImage)
        {
            if (NextImageView != null)
            {
                // Removing the handlers first leaves at most one pair on the child, since
                // AssignImage can run many times on the same view.
                NextImageView.FailureLoad -= ImageCacheOnFailureLoad;
                NextImageView.SuccessLoad -= ImageCacheOnSuccessLoad;
            }

            var imageView = NextImageView;

            if (imageView != null)
            {
                // A new assignment cancels any pending clear.
                _imageCleared = false;

                var transformation = new BackgroundTransformation(_context)
                {
                    BlurRadius = 0
                };

                if (backgroundImage != null && backgroundImage.Type == BackgroundImageType.Recommendation)
                {
                    transformation.BlurRadius = ImageBlur;
                    transformation.Saturation = ImageSaturation;
                }

                imageView.Transformation = transformation;

                imageView.FailureLoad += ImageCacheOnFailureLoad;
                imageView.SuccessLoad += ImageCacheOnSuccessLoad;
                // A missing image or URL is passed on as an empty string, never null.
                imageView.ImageUrl = backgroundImage != null && backgroundImage.Url != null
                    ? backgroundImage.Url.OriginalString
                    : string.Empty;
            }
        }

        /// <summary>
        /// Drops the current URL and loads the resource resId into the hidden child; _imageCleared
        /// lets the handlers flip even though _imageUrl is now null.
        /// </summary>
        public void ClearImage(int resId)
        {
            _imageUrl = null;
            _imageCleared = true;

            if (NextImageView != null)
            {
                NextImageView.FailureLoad -= ImageCacheOnFailureLoad;
                NextImageView.SuccessLoad -= ImageCacheOnSuccessLoad;
            }

            NextImageView.FailureLoad += ImageCacheOnFailureLoad;
            NextImageView.SuccessLoad += ImageCacheOnSuccessLoad;

            NextImageView.LoadImage(resId);
        }

        private void EnsureImageIsAssigned(object sender, ViewAttachedToWindowEventArgs e)
        {
            // Unsubscribing first means this runs only on the first attachment.
            this.ViewAttachedToWindow -= EnsureImageIsAssigned;
            if (_imageUrl != null)
            {
                AssignImage(_imageUrl);
            }
        }
    }
}
