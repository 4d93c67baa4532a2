// Stand-in for android.widget.ViewSwitcher (two children; NextView is the hidden one).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ViewSwitcher : ViewAnimator
    {
        private IViewFactory _factory;

        public ViewSwitcher(Context context) : base(context) { }
        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewSwitcher(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View NextView
        {
            get { return GetChildAt(DisplayedChild == 0 ? 1 : 0); }
        }

        public void SetFactory(IViewFactory factory)
        {
            _factory = factory;
            while (ChildCount < 2) AddView(factory.MakeView());
        }

        public void Reset()
        {
            DisplayedChild = 0;
        }

        public interface IViewFactory : IJavaObject
        {
            View MakeView();
        }
    }
}
