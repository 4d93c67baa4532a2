// Stand-in for the support library's Toolbar (its title is what `show` prints for the action bar).
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public Drawable NavigationIcon { get; set; }

        public Drawable Logo { get; set; }

        public void SetNavigationIcon(int resId)
        {
            NavigationIcon = resId == 0 ? null : new StandIn.Android.ResourceDrawable(resId);
        }

        public void SetTitle(int resId)
        {
            Title = Context.GetString(resId);
        }

        public void SetTitleTextColor(int color)
        {
        }

        public void SetContentInsetsAbsolute(int contentInsetLeft, int contentInsetRight)
        {
        }

        public event EventHandler NavigationClick;

        public void SetNavigationOnClickListener(Android.Views.View.IOnClickListener listener)
        {
            _navigationListener = listener;
        }

        private Android.Views.View.IOnClickListener _navigationListener;

        /// <summary>The navigation (up / drawer) button is tapped.</summary>
        /// <summary>Whether the navigation button does something (a listener or handler is set).</summary>
        public bool HasNavigationClick
        {
            get { return NavigationClick != null; }
        }

        public void PerformNavigationClick()
        {
            NavigationClick?.Invoke(this, EventArgs.Empty);
            _navigationListener?.OnClick(this);
        }

        public IMenu Menu { get; internal set; }

        public void InflateMenu(int resId)
        {
            var menu = new StandIn.Android.Menu(Context);
            new MenuInflater(Context).Inflate(resId, menu);
            Menu = menu;
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; private set; }
        }
    }
}
