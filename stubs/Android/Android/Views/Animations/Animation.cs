// Stand-in for android.view.animation.Animation: no frames; a started animation ends after its duration on the UI
// queue (repeating ones run until cleared).
using System;

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public const int Infinite = -1;

        public long Duration { get; set; }

        public long StartOffset { get; set; }

        public int RepeatCount { get; set; }

        public RepeatMode RepeatMode { get; set; } = RepeatMode.Restart;

        public bool FillAfter { get; set; }

        public bool FillBefore { get; set; }

        public IInterpolator Interpolator { get; set; }

        public bool HasStarted { get; private set; }

        public bool HasEnded { get; private set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;

        private IAnimationListener _listener;

        public void SetAnimationListener(IAnimationListener listener)
        {
            _listener = listener;
        }

        public void SetInterpolator(IInterpolator interpolator)
        {
            Interpolator = interpolator;
        }

        public virtual void SetDuration(long duration)
        {
            Duration = duration;
        }

        internal void Start(View view)
        {
            HasStarted = true;
            HasEnded = false;
            StandIn.Android.UiQueue.Post(() =>
            {
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
                _listener?.OnAnimationStart(this);
                if (RepeatCount != Infinite)
                {
                    StandIn.Android.UiQueue.Post(End, TimeSpan.FromMilliseconds(Math.Min(Duration, 50)), this);
                }
            }, TimeSpan.FromMilliseconds(StartOffset), this);
        }

        private void End()
        {
            if (HasEnded) return;
            HasEnded = true;
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
            _listener?.OnAnimationEnd(this);
        }

        public void Cancel()
        {
            StandIn.Android.UiQueue.Remove(this, null);
            if (HasStarted && !HasEnded) End();
        }

        public void Reset()
        {
            HasStarted = false;
            HasEnded = false;
        }

        public interface IAnimationListener : Android.Runtime.IJavaObject
        {
            void OnAnimationStart(Animation animation);

            void OnAnimationEnd(Animation animation);

            void OnAnimationRepeat(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; private set; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; private set; }
        }

        public class AnimationRepeatEventArgs : EventArgs
        {
            public AnimationRepeatEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; private set; }
        }
    }
}
