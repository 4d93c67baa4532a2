// Stand-in for android.view.Window: the decor view holding the activity's content (id android:content).
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        private readonly Context _context;
        private Android.Widget.FrameLayout _decor;
        private Android.Widget.FrameLayout _content;
        private LayoutInflater _inflater;

        public Window(Context context)
        {
            _context = context;
        }

        public Context Context
        {
            get { return _context; }
        }

        public View DecorView
        {
            get
            {
                EnsureDecor();
                return _decor;
            }
        }

        internal ViewGroup ContentParent
        {
            get
            {
                EnsureDecor();
                return _content;
            }
        }

        private void EnsureDecor()
        {
            if (_decor != null) return;
            _decor = new Android.Widget.FrameLayout(_context);
            _content = new Android.Widget.FrameLayout(_context) { Id = 16908290 };
            _decor.AddView(_content);
        }

        public LayoutInflater LayoutInflater
        {
            get { return _inflater ?? (_inflater = new LayoutInflater(_context)); }
        }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public void SetContentView(int layoutResID)
        {
            ContentParent.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, ContentParent, true);
        }

        public void SetContentView(View view)
        {
            ContentParent.RemoveAllViews();
            ContentParent.AddView(view);
        }

        public View FindViewById(int id)
        {
            return DecorView.FindViewById(id);
        }

        public void AddFlags(WindowManagerFlags flags)
        {
            Attributes.Flags |= flags;
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
            Attributes.Flags &= ~flags;
        }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        }

        public void SetSoftInputMode(SoftInput mode)
        {
            Attributes.SoftInputMode = mode;
        }

        public bool RequestFeature(WindowFeatures featureId)
        {
            return true;
        }

        public void SetBackgroundDrawable(Drawable drawable)
        {
            DecorView.Background = drawable;
        }

        public void SetBackgroundDrawableResource(int resId)
        {
            DecorView.SetBackgroundResource(resId);
        }

        public void SetGravity(GravityFlags gravity)
        {
            Attributes.Gravity = gravity;
        }

        public void SetLayout(int width, int height)
        {
            Attributes.Width = width;
            Attributes.Height = height;
        }

        public void SetWindowAnimations(int resId)
        {
            Attributes.WindowAnimations = resId;
        }

        public void SetStatusBarColor(Android.Graphics.Color color)
        {
        }

        public void SetNavigationBarColor(Android.Graphics.Color color)
        {
        }

        public int StatusBarColor { get; set; }

        public Android.Transitions.Transition SharedElementEnterTransition { get; set; }

        public Android.Transitions.Transition EnterTransition { get; set; }

        public Android.Transitions.Transition ExitTransition { get; set; }
    }
}
