// Stand-in for android.widget.ScrollView.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool SmoothScrollingEnabled { get; set; }

        public void SmoothScrollTo(int x, int y) { ScrollTo(x, y); }

        public bool FullScroll(Android.Views.FocusSearchDirection direction) { return true; }

        public event EventHandler<Android.Views.View.ScrollChangeEventArgs> ScrollChange;
    }
}
