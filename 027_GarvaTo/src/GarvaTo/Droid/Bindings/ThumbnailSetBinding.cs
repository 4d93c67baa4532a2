using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using GarvaTo.Droid.UIControls;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Types;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "ThumbnailSet": a cache image view loads the thumbnail that suits the screen; a focusable
    /// view also takes the set's focal point.
    /// </summary>
    public class ThumbnailSetBinding : MvxTargetBinding
    {
        private readonly CacheImageView _imageView;

        public ThumbnailSetBinding(CacheImageView imageView)
            : base(imageView)
        {
            _imageView = imageView;
        }

        public override MvxBindingMode DefaultMode
        {
            get { return MvxBindingMode.OneWay; }
        }

        public override Type TargetType
        {
            get { return typeof(ThumbnailSet); }
        }

        public override void SetValue(object value)
        {
            var thumbnails = value as ThumbnailSet;
            var focusable = _imageView as FocusableCacheImageView;
            if (focusable != null && thumbnails != null)
            {
                focusable.FocalPoint = thumbnails.FocalPoint;
            }

            var uri = Mvx.Resolve<IImageResolutionModel>().GetSceenDependentUri(thumbnails);
            _imageView.ImageUrl = uri != null ? uri.OriginalString : null;
        }
    }
}
