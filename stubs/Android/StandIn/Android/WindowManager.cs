// Stand-in support: the window manager (views added as overlays are only kept).
using System.Collections.Generic;
using Android.Views;

namespace StandIn.Android
{
    public sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        private readonly List<View> _views = new List<View>();

        public Display DefaultDisplay
        {
            get { return new Display(); }
        }

        public void AddView(View view, global::Android.Views.ViewGroup.LayoutParams @params)
        {
            _views.Add(view);
            view.LayoutParameters = @params;
            view.DispatchAttached(true);
        }

        public void RemoveView(View view)
        {
            if (_views.Remove(view)) view.DispatchAttached(false);
        }

        public void UpdateViewLayout(View view, global::Android.Views.ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
        }
    }
}
