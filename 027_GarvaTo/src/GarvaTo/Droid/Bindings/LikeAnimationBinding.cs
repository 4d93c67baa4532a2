using System;
using Android.Views;
using Cirrious.MvvmCross.Binding;
using Cirrious.MvvmCross.Binding.Bindings.Target;

namespace GarvaTo.Droid.Bindings
{
    /// <summary>
    /// "LikeAnimationBinding": when the bound value turns true the view (a heart) pops up and
    /// fades away again; false hides it.
    /// </summary>
    public class LikeAnimationBinding : MvxTargetBinding
    {
        private const long PopDuration = 300;
        private const long FadeDelay = 600;

        private readonly View _view;

        public LikeAnimationBinding(View view)
            : base(view)
        {
            _view = view;
        }

        public override MvxBindingMode DefaultMode
        {
            get { return MvxBindingMode.OneWay; }
        }

        public override Type TargetType
        {
            get { return typeof(bool); }
        }

        public override void SetValue(object value)
        {
            if (!(value is bool) || !(bool)value)
            {
                _view.Visibility = ViewStates.Gone;
                return;
            }

            _view.Visibility = ViewStates.Visible;
            _view.Alpha = 1f;
            _view.ScaleX = 0.3f;
            _view.ScaleY = 0.3f;
            _view.Animate().ScaleX(1f).ScaleY(1f).SetDuration(PopDuration)
                .WithEndAction(() => _view.Animate().Alpha(0f).SetStartDelay(FadeDelay).SetDuration(PopDuration)
                    .WithEndAction(() => _view.Visibility = ViewStates.Gone).Start())
                .Start();
        }
    }
}
