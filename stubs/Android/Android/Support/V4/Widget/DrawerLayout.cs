// Stand-in for the support library's DrawerLayout: the first child is the content; a child with layout_gravity
// start/left (or end/right) is a drawer, hidden from `show` until opened.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    public class DrawerLayout : ViewGroup
    {
        private readonly Dictionary<View, bool> _open = new Dictionary<View, bool>();
        private readonly Dictionary<View, int> _gravity = new Dictionary<View, int>();
        private IDrawerListener _listener;
        private readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs) { }
        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void OnViewAdded(View child)
        {
            base.OnViewAdded(child);
            var gravity = StandIn.Android.LayoutAttributes.GravityOf(child);
            if (gravity != 0)
            {
                _gravity[child] = gravity;
                _open[child] = false;
            }
        }

        /// <summary>Whether the view is a drawer that is closed (then `show` leaves it out).</summary>
        public bool IsClosedDrawer(View child)
        {
            return _open.TryGetValue(child, out var open) && !open;
        }

        private View FindDrawer(int gravity)
        {
            bool start = gravity == (int)GravityFlags.Start || gravity == (int)GravityFlags.Left;
            return _gravity.FirstOrDefault(p => start ? (p.Value == (int)GravityFlags.Start || p.Value == (int)GravityFlags.Left) : (p.Value == (int)GravityFlags.End || p.Value == (int)GravityFlags.Right)).Key;
        }

        public bool IsDrawerOpen(int drawerGravity)
        {
            var drawer = FindDrawer(drawerGravity);
            return drawer != null && _open[drawer];
        }

        public bool IsDrawerOpen(View drawer)
        {
            return drawer != null && _open.TryGetValue(drawer, out var open) && open;
        }

        public bool IsDrawerVisible(int drawerGravity)
        {
            return IsDrawerOpen(drawerGravity);
        }

        public void OpenDrawer(int gravity)
        {
            OpenDrawer(FindDrawer(gravity));
        }

        public void OpenDrawer(GravityFlags gravity)
        {
            OpenDrawer((int)gravity);
        }

        public void OpenDrawer(View drawer)
        {
            if (drawer == null || _open[drawer]) return;
            _open[drawer] = true;
            DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(drawer));
            _listener?.OnDrawerOpened(drawer);
            foreach (var listener in _listeners.ToArray()) listener.OnDrawerOpened(drawer);
        }

        public void CloseDrawer(int gravity)
        {
            CloseDrawer(FindDrawer(gravity));
        }

        public void CloseDrawer(GravityFlags gravity)
        {
            CloseDrawer((int)gravity);
        }

        public void CloseDrawer(View drawer)
        {
            if (drawer == null || !_open[drawer]) return;
            _open[drawer] = false;
            DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(drawer));
            _listener?.OnDrawerClosed(drawer);
            foreach (var listener in _listeners.ToArray()) listener.OnDrawerClosed(drawer);
        }

        public void CloseDrawers()
        {
            foreach (var drawer in _open.Keys.ToList()) CloseDrawer(drawer);
        }

        public void SetDrawerListener(IDrawerListener listener)
        {
            _listener = listener;
        }

        public void AddDrawerListener(IDrawerListener listener)
        {
            _listeners.Add(listener);
        }

        public void SetDrawerLockMode(int lockMode)
        {
        }

        public void SetDrawerShadow(int resId, int gravity)
        {
        }

        public void SetStatusBarBackgroundColor(int color)
        {
        }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;

        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

        public event EventHandler<DrawerSlideEventArgs> DrawerSlide;

        public event EventHandler<DrawerStateChangedEventArgs> DrawerStateChanged;

        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;

        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerOpened(View drawerView);

            void OnDrawerClosed(View drawerView);

            void OnDrawerSlide(View drawerView, float slideOffset);

            void OnDrawerStateChanged(int newState);
        }

        public class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(View drawerView)
            {
                DrawerView = drawerView;
            }

            public View DrawerView { get; private set; }
        }

        public class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(View drawerView)
            {
                DrawerView = drawerView;
            }

            public View DrawerView { get; private set; }
        }

        public class DrawerSlideEventArgs : EventArgs
        {
            public View DrawerView { get; set; }

            public float SlideOffset { get; set; }
        }

        public class DrawerStateChangedEventArgs : EventArgs
        {
            public int NewState { get; set; }
        }
    }
}
