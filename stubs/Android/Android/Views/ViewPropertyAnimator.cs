// Stand-in for android.view.ViewPropertyAnimator: no animation frames; on Start (or right away, as Android starts on the
// next frame) the end values are set and the end action and listener run on the UI queue.
using System;
using System.Collections.Generic;
using Android.Animation;

namespace Android.Views
{
    public sealed class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;
        private readonly List<Action<View>> _changes = new List<Action<View>>();
        private Action _startAction;
        private Action _endAction;
        private Animator.IAnimatorListener _listener;
        private bool _scheduled;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        private ViewPropertyAnimator Change(Action<View> change)
        {
            _changes.Add(change);
            Schedule();
            return this;
        }

        private void Schedule()
        {
            if (_scheduled) return;
            _scheduled = true;
            StandIn.Android.UiQueue.Post(Run, TimeSpan.FromMilliseconds(StartDelay), this);
        }

        private void Run()
        {
            _scheduled = false;
            var changes = _changes.ToArray();
            _changes.Clear();
            var start = _startAction;
            var end = _endAction;
            var listener = _listener;
            _startAction = null;
            _endAction = null;
            start?.Invoke();
            listener?.OnAnimationStart(null);
            foreach (var change in changes) change(_view);
            listener?.OnAnimationEnd(null);
            end?.Invoke();
        }

        public long Duration { get; private set; }

        public long StartDelay { get; private set; }

        public ViewPropertyAnimator Alpha(float value) { return Change(v => v.Alpha = value); }
        public ViewPropertyAnimator AlphaBy(float value) { return Change(v => v.Alpha += value); }
        public ViewPropertyAnimator TranslationX(float value) { return Change(v => v.TranslationX = value); }
        public ViewPropertyAnimator TranslationY(float value) { return Change(v => v.TranslationY = value); }
        public ViewPropertyAnimator TranslationXBy(float value) { return Change(v => v.TranslationX += value); }
        public ViewPropertyAnimator TranslationYBy(float value) { return Change(v => v.TranslationY += value); }
        public ViewPropertyAnimator X(float value) { return Change(v => v.X = value); }
        public ViewPropertyAnimator Y(float value) { return Change(v => v.Y = value); }
        public ViewPropertyAnimator ScaleX(float value) { return Change(v => v.ScaleX = value); }
        public ViewPropertyAnimator ScaleXBy(float value) { return Change(v => v.ScaleX += value); }
        public ViewPropertyAnimator ScaleYBy(float value) { return Change(v => v.ScaleY += value); }
        public ViewPropertyAnimator ScaleY(float value) { return Change(v => v.ScaleY = value); }
        public ViewPropertyAnimator Rotation(float value) { return Change(v => v.Rotation = value); }
        public ViewPropertyAnimator RotationBy(float value) { return Change(v => v.Rotation += value); }

        public ViewPropertyAnimator SetDuration(long duration) { Duration = duration; return this; }
        public ViewPropertyAnimator SetStartDelay(long delay) { StartDelay = delay; return this; }
        public ViewPropertyAnimator SetInterpolator(ITimeInterpolator interpolator) { return this; }
        public ViewPropertyAnimator SetListener(Animator.IAnimatorListener listener) { _listener = listener; Schedule(); return this; }
        public ViewPropertyAnimator WithEndAction(Action action) { _endAction = action; Schedule(); return this; }
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable action) { _endAction = action.Run; Schedule(); return this; }
        public ViewPropertyAnimator WithStartAction(Action action) { _startAction = action; Schedule(); return this; }
        public ViewPropertyAnimator WithStartAction(Java.Lang.IRunnable action) { _startAction = action.Run; Schedule(); return this; }
        public ViewPropertyAnimator WithLayer() { return this; }

        public void Start()
        {
            if (_scheduled)
            {
                StandIn.Android.UiQueue.Remove(this, null);
                Run();
            }
        }

        public void Cancel()
        {
            StandIn.Android.UiQueue.Remove(this, null);
            _scheduled = false;
            _changes.Clear();
        }
    }
}
