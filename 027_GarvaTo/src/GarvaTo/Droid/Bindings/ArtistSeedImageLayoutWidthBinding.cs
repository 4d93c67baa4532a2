using System;
using Android.Views;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;
using GarvaTo.Droid.UIControls;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "ArtistSeedImageLayoutWidthBinding": the artist images of a mix share the width of the
    /// screen; the bound value is how many images there are.
    /// </summary>
    public class ArtistSeedImageLayoutWidthBinding : MvxTargetBinding
    {
        private readonly CacheImageView _imageView;

        public ArtistSeedImageLayoutWidthBinding(CacheImageView imageView)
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
            get { return typeof(int); }
        }

        public override void SetValue(object value)
        {
            var count = value is int ? Math.Max(1, (int)value) : 1;
            var width = _imageView.Context.Resources.DisplayMetrics.WidthPixels / count;
            var layoutParameters = _imageView.LayoutParameters ?? new ViewGroup.LayoutParams(width, ViewGroup.LayoutParams.MatchParent);
            layoutParameters.Width = width;
            _imageView.LayoutParameters = layoutParameters;
        }
    }
}
