// Stand-in for android.animation.AnimatorSet: starts its animators together and ends when they have ended.
using System;
using System.Collections.Generic;

namespace Android.Animation
{
    public sealed class AnimatorSet : Animator
    {
        private readonly List<Animator> _animators = new List<Animator>();

        public void PlayTogether(params Animator[] items)
        {
            _animators.AddRange(items);
        }

        public void PlaySequentially(params Animator[] items)
        {
            _animators.AddRange(items);
        }

        public new AnimatorSet SetDuration(long duration)
        {
            Duration = duration;
            foreach (var animator in _animators) animator.Duration = duration;
            return this;
        }

        protected override void ApplyEnd()
        {
            foreach (var animator in _animators) animator.End();
        }

        public override void Start()
        {
            foreach (var animator in _animators) animator.Start();
            base.Start();
        }
    }
}
