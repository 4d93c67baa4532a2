// Stand-in for android.animation.ValueAnimator: the end value is reported once (no frames).
using System;

namespace Android.Animation
{
    public class ValueAnimator : Animator
    {
        public const int Infinite = -1;

        private object[] _values = new object[0];

        public int RepeatCount { get; set; }

        public ValueAnimatorRepeatMode RepeatMode { get; set; } = ValueAnimatorRepeatMode.Restart;

        public object AnimatedValue { get; private set; }

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        protected override bool Repeats
        {
            get { return RepeatCount == Infinite; }
        }

        public static ValueAnimator OfFloat(params float[] values)
        {
            var animator = new ValueAnimator();
            animator.SetFloatValues(values);
            return animator;
        }

        public static ValueAnimator OfInt(params int[] values)
        {
            var animator = new ValueAnimator();
            animator.SetIntValues(values);
            return animator;
        }

        public void SetFloatValues(params float[] values)
        {
            _values = Array.ConvertAll(values, v => (object)v);
        }

        public void SetIntValues(params int[] values)
        {
            _values = Array.ConvertAll(values, v => (object)v);
        }

        public void SetObjectValues(params Java.Lang.Object[] values)
        {
            _values = values;
        }

        protected object EndValue
        {
            get { return _values.Length == 0 ? null : _values[_values.Length - 1]; }
        }

        private readonly System.Collections.Generic.List<IAnimatorUpdateListener> _updateListeners = new System.Collections.Generic.List<IAnimatorUpdateListener>();

        public void AddUpdateListener(IAnimatorUpdateListener listener)
        {
            _updateListeners.Add(listener);
        }

        public void RemoveAllUpdateListeners()
        {
            _updateListeners.Clear();
        }

        protected override void ApplyEnd()
        {
            AnimatedValue = EndValue;
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
            foreach (var listener in _updateListeners.ToArray()) listener.OnAnimationUpdate(this);
        }

        public interface IAnimatorUpdateListener : Android.Runtime.IJavaObject
        {
            void OnAnimationUpdate(ValueAnimator animation);
        }

        public new ValueAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation)
            {
                Animation = animation;
            }

            public ValueAnimator Animation { get; private set; }
        }
    }
}
