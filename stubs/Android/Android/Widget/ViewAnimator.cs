// Stand-in for android.widget.ViewAnimator: one child shown at a time (the others are hidden).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;

namespace Android.Widget
{
    public class ViewAnimator : FrameLayout
    {
        private int _displayed;

        public ViewAnimator(Context context) : base(context) { }
        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.Views.Animations.Animation InAnimation { get; set; }

        public Android.Views.Animations.Animation OutAnimation { get; set; }

        public bool AnimateFirstView { get; set; }

        public void SetInAnimation(Context context, int resourceID) { InAnimation = AnimationUtils.LoadAnimation(context, resourceID); }

        public void SetOutAnimation(Context context, int resourceID) { OutAnimation = AnimationUtils.LoadAnimation(context, resourceID); }

        public int DisplayedChild
        {
            get { return _displayed; }
            set
            {
                if (ChildCount == 0) return;
                _displayed = ((value % ChildCount) + ChildCount) % ChildCount;
                for (int i = 0; i < ChildCount; i++) GetChildAt(i).Visibility = i == _displayed ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public View CurrentView
        {
            get { return GetChildAt(_displayed); }
        }

        public void ShowNext()
        {
            DisplayedChild = _displayed + 1;
        }

        public void ShowPrevious()
        {
            DisplayedChild = _displayed - 1;
        }

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            child.Visibility = ChildCount - 1 == _displayed ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
