using System;
using Android.App;
using Android.Views;
using Android.Views.Animations;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;

namespace Nokia.Music.Client.Droid
{
    /// <summary>
    /// One-way bool binding that fades a view in or out. It starts an animation only and never
    /// changes the view's Visibility.
    /// </summary>
    public class FadeVisibilityBinding : MvxTargetBinding
    {
        public const string BindingName = "FadeVisibility";

        private readonly View _view;

        /// <summary>
        /// Static, so it is shared by every instance. It applies to animations started after a
        /// change. Default is 500 ms.
        /// </summary>
        public static long Duration { get; set; }

        public override MvxBindingMode DefaultMode
        {
            get
            {
                return MvxBindingMode.OneWay;
            }
        }

        public override Type TargetType
        {
            get
            {
                return typeof(bool);
            }
        }

        static FadeVisibilityBinding()
        {
            Duration = 500L;
        }

        public FadeVisibilityBinding(View view) : base(view)
        {
            _view = view;
        }

        public override void SetValue(object value)
        {
            // Null and non-bool values are ignored and leave the view as it is.
            if (!(value is bool))
            {
                return;
            }

            if ((bool)value)
            {
                var animation = AnimationUtils.LoadAnimation(Android.App.Application.Context, Resource.Animation.fade_in);
                // FillAfter keeps the final alpha once the animation ends. Without it, the view
                // would snap back when the fade finishes.
                animation.FillAfter = true;
                animation.Duration = Duration;
                _view.StartAnimation(animation);
            }
            else
            {
                var animation = AnimationUtils.LoadAnimation(Android.App.Application.Context, Resource.Animation.fade_out);
                animation.FillAfter = true;
                animation.Duration = Duration;
                _view.StartAnimation(animation);
            }
        }
    }
}
