// Stand-in for android.view.ViewTreeObserver (global layout is raised when the view joins the window).
using System;

namespace Android.Views
{
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        private readonly View _view;

        internal ViewTreeObserver(View view)
        {
            _view = view;
        }

        public bool IsAlive
        {
            get { return true; }
        }

        public event EventHandler GlobalLayout;

        public event EventHandler<PreDrawEventArgs> PreDraw;

        public event EventHandler<ScrollChangedEventArgs> ScrollChanged;

        internal void DispatchGlobalLayout()
        {
            if (GlobalLayout != null) PostWhileInWindow(() => GlobalLayout?.Invoke(this, EventArgs.Empty));
            if (PreDraw != null) PostWhileInWindow(() => PreDraw?.Invoke(this, new PreDrawEventArgs(true)));
        }

        // Android raises these only for a view in a window: one that has left it before the queue runs gets none.
        private void PostWhileInWindow(Action handler)
        {
            StandIn.Android.UiQueue.Post(() => { if (_view.IsAttachedToWindow) handler(); }, TimeSpan.Zero);
        }

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            GlobalLayout += (s, e) => listener.OnGlobalLayout();
            if (_view.IsAttachedToWindow) PostWhileInWindow(listener.OnGlobalLayout);
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
        }

        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener)
        {
        }

        public interface IOnGlobalLayoutListener : Android.Runtime.IJavaObject
        {
            void OnGlobalLayout();
        }

        public class PreDrawEventArgs : EventArgs
        {
            public PreDrawEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class ScrollChangedEventArgs : EventArgs
        {
        }
    }
}
