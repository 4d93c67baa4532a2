// Stand-in for android.animation.Animator: no frames are drawn; Start applies the end value and raises start/end on
// the UI queue after the duration (repeating animators stay running until cancelled).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        private readonly List<IAnimatorListener> _listeners = new List<IAnimatorListener>();

        public virtual long Duration { get; set; } = 300;

        public virtual long StartDelay { get; set; }

        public bool IsRunning { get; protected set; }

        public bool IsStarted { get; protected set; }

        public bool IsPaused { get; private set; }

        public event EventHandler AnimationStart;

        public event EventHandler AnimationEnd;

        public event EventHandler AnimationCancel;

        public event EventHandler AnimationRepeat;

        public void AddListener(IAnimatorListener listener)
        {
            _listeners.Add(listener);
        }

        public void RemoveListener(IAnimatorListener listener)
        {
            _listeners.Remove(listener);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        public virtual void SetInterpolator(ITimeInterpolator value)
        {
        }

        public virtual Animator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public virtual void SetTarget(Java.Lang.Object target)
        {
        }

        public virtual void Start()
        {
            IsStarted = true;
            IsRunning = true;
            StandIn.Android.UiQueue.Post(() =>
            {
                RaiseStart();
                ApplyEnd();
                if (!Repeats)
                {
                    StandIn.Android.UiQueue.Post(() => Finish(), TimeSpan.FromMilliseconds(Math.Min(Duration, 50)), this);
                }
            }, TimeSpan.FromMilliseconds(StartDelay), this);
        }

        protected virtual bool Repeats
        {
            get { return false; }
        }

        protected virtual void ApplyEnd()
        {
        }

        private void Finish()
        {
            if (!IsRunning) return;
            IsRunning = false;
            IsStarted = false;
            RaiseEnd();
        }

        protected void RaiseStart()
        {
            AnimationStart?.Invoke(this, EventArgs.Empty);
            foreach (var listener in _listeners.ToArray()) listener.OnAnimationStart(this);
        }

        protected void RaiseEnd()
        {
            AnimationEnd?.Invoke(this, EventArgs.Empty);
            foreach (var listener in _listeners.ToArray()) listener.OnAnimationEnd(this);
        }

        public virtual void Cancel()
        {
            if (!IsStarted) return;
            StandIn.Android.UiQueue.Remove(this, null);
            IsRunning = false;
            IsStarted = false;
            AnimationCancel?.Invoke(this, EventArgs.Empty);
            foreach (var listener in _listeners.ToArray()) listener.OnAnimationCancel(this);
            RaiseEnd();
        }

        public virtual void End()
        {
            if (!IsStarted) return;
            StandIn.Android.UiQueue.Remove(this, null);
            ApplyEnd();
            Finish();
        }

        public void Pause()
        {
            IsPaused = true;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public interface IAnimatorListener : IJavaObject
        {
            void OnAnimationStart(Animator animation);

            void OnAnimationEnd(Animator animation);

            void OnAnimationCancel(Animator animation);

            void OnAnimationRepeat(Animator animation);
        }
    }
}
