/*
 * MvvmCross target binding that gives an ImageView a placeholder album drawable when the bound
 * MixGroup has no thumbnail set. The placeholder is chosen from four drawables by name length, so
 * a given name always gets the same one.
 */
namespace GarvaTo.Droid
{
    using System;
    using Android.Widget;
    using Cirrious.MvvmCross.Binding;
    using Cirrious.MvvmCross.Binding.Bindings.Target;
    using Nokia.Music.Types;
    using Object = Java.Lang.Object;

    internal class MixGroupDefaultImageBinding: MvxTargetBinding
    {
        public const string BindingName = "MixGroupDefaultImage";

        private readonly ImageView _imageView;

        internal MixGroupDefaultImageBinding(ImageView imageView)
            :base(imageView)
        {
            _imageView = imageView;
        }

        /// <summary>
        /// Any value that is not a MixGroup, or a group that has thumbnails, leaves the current
        /// image untouched.
        /// </summary>
        public override void SetValue(object value)
        {
            MixGroup mixGroup = value as MixGroup;

            // If we don't have a mixgroup, or it has a thumbnail, we don't need a default image.
            if (mixGroup == null || mixGroup.ThumbnailSet != null)
            {
                return;
            }
       
            if (mixGroup.Name == null)
            {
                _imageView.SetImageResource(Resource.Drawable.album_1);
                return;
            }

            // Name length modulo 4 picks the drawable: Jazz (length 4) gives 0 and album_1, while
            // Rock Hits (length 9) gives 1 and album_2.
            switch (mixGroup.Name.Length % 4)
            {
                case 0:
                    _imageView.SetImageResource(Resource.Drawable.album_1);
                    break;
                case 1:
                    _imageView.SetImageResource(Resource.Drawable.album_2);
                    break;
                case 2:
                    _imageView.SetImageResource(Resource.Drawable.album_3);
                    break;
                default:
                    _imageView.SetImageResource(Resource.Drawable.album_4);
                    break;
            }
        }

        public override Type TargetType
        {
            get { return typeof(ThumbnailSet); }
        }

        public override MvxBindingMode DefaultMode
        {
            // Values flow from the view model to the view only.
            get { return MvxBindingMode.OneWay; }
        }
    }
}
