using System;
using Android.Animation;
using Android.Views;

namespace GarvaTo.Droid.CustomAnimation
{
    /// <summary>
    /// Moves an artwork view along an arc from one place and size to another, then calls back.
    /// </summary>
    public class PackshotArcAnimation : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener, Animator.IAnimatorListener
    {
        private const long Duration = 500;

        private readonly Action _onComplete;
        private readonly View _view;
        private readonly int _fromSize;
        private readonly int _toSize;
        private readonly float _fromX;
        private readonly float _fromY;
        private readonly float _toX;
        private readonly float _toY;

        public PackshotArcAnimation(Action onComplete, View view, int fromSize, int toSize, float fromX, float fromY, float toX, float toY)
        {
            _onComplete = onComplete;
            _view = view;
            _fromSize = fromSize;
            _toSize = toSize;
            _fromX = fromX;
            _fromY = fromY;
            _toX = toX;
            _toY = toY;
        }

        public void Start()
        {
            var animator = ValueAnimator.OfFloat(0f, 1f);
            animator.SetDuration(Duration);
            animator.AddUpdateListener(this);
            animator.AddListener(this);
            animator.Start();
        }

        public void OnAnimationUpdate(ValueAnimator animation)
        {
            var t = (float)animation.AnimatedValue;
            // The path bends upwards: x moves evenly, y follows a parabola above the straight line.
            var x = _fromX + ((_toX - _fromX) * t);
            var y = _fromY + ((_toY - _fromY) * t) - (4 * t * (1 - t) * Math.Abs(_toX - _fromX) / 4);
            var scale = (_fromSize + ((_toSize - _fromSize) * t)) / Math.Max(1f, _fromSize);
            _view.SetX(x);
            _view.SetY(y);
            _view.ScaleX = scale;
            _view.ScaleY = scale;
        }

        public void OnAnimationStart(Animator animation)
        {
        }

        public void OnAnimationEnd(Animator animation)
        {
            _view.ScaleX = 1f;
            _view.ScaleY = 1f;
            _onComplete?.Invoke();
        }

        public void OnAnimationCancel(Animator animation)
        {
        }

        public void OnAnimationRepeat(Animator animation)
        {
        }
    }
}
