using System;
using Android.Widget;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "Drawable": an image view shows the drawable whose resource id is bound; 0 clears it.
    /// </summary>
    public class DrawableBinding : MvxTargetBinding
    {
        private readonly ImageView _imageView;

        public DrawableBinding(ImageView imageView)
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
            var resourceId = value is int ? (int)value : 0;
            if (resourceId == 0)
            {
                _imageView.SetImageDrawable(null);
                return;
            }

            _imageView.SetImageResource(resourceId);
        }
    }
}
