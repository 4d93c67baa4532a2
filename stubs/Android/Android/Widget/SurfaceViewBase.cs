// Stand-in for android.view.SurfaceView as VideoView's base (nothing is drawn).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class SurfaceViewBase : Android.Views.View
    {
        public SurfaceViewBase(Context context) : base(context) { }
        public SurfaceViewBase(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SurfaceViewBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
