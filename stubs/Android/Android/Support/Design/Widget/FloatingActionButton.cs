// Stand-in for the design library's FloatingActionButton.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Support.Design.Widget
{
    public class FloatingActionButton : Android.Widget.ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void Show()
        {
            Visibility = Android.Views.ViewStates.Visible;
        }

        public void Hide()
        {
            Visibility = Android.Views.ViewStates.Gone;
        }
    }
}
