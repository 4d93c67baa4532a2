// Stand-in for android.widget.HorizontalScrollView.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HorizontalScrollBarEnabled { get; set; }

        public bool FillViewport { get; set; }

        public void SmoothScrollTo(int x, int y) { ScrollTo(x, y); }

        public void SmoothScrollBy(int dx, int dy) { ScrollBy(dx, dy); }

        public bool FullScroll(Android.Views.FocusSearchDirection direction) { return true; }
    }
}
