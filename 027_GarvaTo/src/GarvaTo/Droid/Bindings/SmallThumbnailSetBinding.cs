using System;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using GarvaTo.Droid.UIControls;
using Nokia.Music.Types;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "SmallThumbnailSet": a cache image view loads the smallest thumbnail of the set (for list
    /// rows and icons).
    /// </summary>
    public class SmallThumbnailSetBinding : MvxTargetBinding
    {
        private readonly CacheImageView _imageView;

        public SmallThumbnailSetBinding(CacheImageView imageView)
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
            var uri = thumbnails == null ? null : thumbnails.Thumb100Uri ?? thumbnails.Thumb50Uri ?? thumbnails.Thumb200Uri ?? thumbnails.Thumb320Uri ?? thumbnails.Thumb640Uri;
            _imageView.ImageUrl = uri != null ? uri.OriginalString : null;
        }
    }
}
