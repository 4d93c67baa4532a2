using System;
using Android.Views;

namespace GarvaTo.Droid
{
    /// <summary>
    /// Ready-made slide animations: a view slides in from, or out to, one side of the screen by
    /// its own size.
    /// </summary>
    public static class ViewAnimator
    {
        public static ViewPropertyAnimator GetViewAnimator(View view, AnimationType animationType)
        {
            var animator = view.Animate().WithLayer();
            switch (animationType)
            {
                case AnimationType.SlideUpIn:
                case AnimationType.SlideDownIn:
                    return animator.TranslationY(0).Alpha(1);
                case AnimationType.SlideUpOut:
                    return animator.TranslationY(-view.Height);
                case AnimationType.SlideDownOut:
                    return animator.TranslationY(view.Height);
                case AnimationType.SlideRightIn:
                case AnimationType.SlideLeftIn:
                case AnimationType.ArcIn:
                    return animator.TranslationX(0).Alpha(1);
                case AnimationType.SlideRightOut:
                    return animator.TranslationX(view.Width);
                case AnimationType.SlideLeftOut:
                    return animator.TranslationX(-view.Width);
                default:
                    throw new ArgumentOutOfRangeException("animationType");
            }
        }
    }
}
