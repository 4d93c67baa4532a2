// Stand-in for android.view.View: a node of the view tree with the state the app reads and sets (id, visibility,
// size, tags, listeners). No drawing; the stand-in screen is 1080x1920. Clicks come from the launcher (PerformClick).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        public const int SystemUiFlagVisible = 0;
        public const int SystemUiFlagLightStatusBar = 8192;

        private Context _context;
        private ViewStates _visibility = ViewStates.Visible;
        private Dictionary<int, Java.Lang.Object> _keyedTags;
        private IOnClickListener _onClickListener;
        private IOnLongClickListener _onLongClickListener;
        private IOnTouchListener _onTouchListener;
        private IOnFocusChangeListener _onFocusChangeListener;
        private IOnCreateContextMenuListener _contextMenuListener;
        private ViewTreeObserver _viewTreeObserver;
        private ViewPropertyAnimator _animator;
        private int _width;
        private int _height;
        private bool _attached;

        public View(Context context)
        {
            _context = context;
            Id = NoId;
        }

        public View(Context context, IAttributeSet attrs)
            : this(context)
        {
            ApplyAttributes(attrs);
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr)
            : this(context, attrs)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : this(context, attrs)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Id = NoId;
        }

        private void ApplyAttributes(IAttributeSet attrs)
        {
            if (attrs == null) return;
            Id = attrs.GetAttributeResourceValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "id", NoId);
            var visibility = attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "visibility");
            if (visibility == "gone") _visibility = ViewStates.Gone;
            else if (visibility == "invisible") _visibility = ViewStates.Invisible;
            var description = attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "contentDescription");
            if (description != null) ContentDescription = StandIn.Android.LayoutAttributes.ResolveText(description);
            var enabled = attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "enabled");
            if (enabled == "false") Enabled = false;
            var tag = attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "tag");
            if (tag != null) Tag = tag;
            OnClickMethodName = attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "onClick");
            LayoutGravity = attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "layout_gravity");
            LayoutParameters = ViewGroup.LayoutParams.FromAttributes(attrs);
        }

        /// <summary>android:layout_gravity of the layout (drawers are found by it).</summary>
        public string LayoutGravity { get; set; }

        /// <summary>android:onClick of the layout (a method of the activity, called on click).</summary>
        internal string OnClickMethodName { get; set; }

        public Context Context
        {
            get { return _context; }
        }

        public Android.Content.Res.Resources Resources
        {
            get { return _context?.Resources ?? Android.App.Application.Context.Resources; }
        }

        public virtual int Id { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public Java.Lang.Object GetTag(int key)
        {
            if (_keyedTags == null) return null;
            _keyedTags.TryGetValue(key, out var value);
            return value;
        }

        public void SetTag(int key, Java.Lang.Object tag)
        {
            (_keyedTags ?? (_keyedTags = new Dictionary<int, Java.Lang.Object>()))[key] = tag;
        }

        public virtual ViewStates Visibility
        {
            get { return _visibility; }
            set
            {
                if (_visibility == value) return;
                _visibility = value;
                OnVisibilityChanged(this, value);
            }
        }

        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility)
        {
        }

        public virtual bool Enabled { get; set; } = true;

        public bool Clickable { get; set; }

        public bool LongClickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public virtual bool Selected { get; set; }

        public bool Activated { get; set; }

        public bool Pressed { get; set; }

        public bool HapticFeedbackEnabled { get; set; }

        public bool SoundEffectsEnabled { get; set; }

        public bool DrawingCacheEnabled { get; set; }

        public float Alpha { get; set; } = 1f;

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public float TranslationZ { get; set; }

        public float ScaleX { get; set; } = 1f;

        public float ScaleY { get; set; } = 1f;

        public float Rotation { get; set; }

        public float RotationX { get; set; }

        public float RotationY { get; set; }

        public float PivotX { get; set; }

        public float PivotY { get; set; }

        public float Elevation { get; set; }

        public string TransitionName { get; set; }

        public int SystemUiVisibility { get; set; }

        public StatusBarVisibility SystemUiVisibilityFlags { get; set; }

        public Java.Lang.ICharSequence ContentDescriptionFormatted { get; set; }

        public string ContentDescription
        {
            get { return ContentDescriptionFormatted?.ToString(); }
            set { ContentDescriptionFormatted = value == null ? null : new Java.Lang.String(value); }
        }

        public float X
        {
            get { return Left + TranslationX; }
            set { TranslationX = value - Left; }
        }

        public float Y
        {
            get { return Top + TranslationY; }
            set { TranslationY = value - Top; }
        }

        public void SetX(float x) { X = x; }

        public void SetY(float y) { Y = y; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right
        {
            get { return Left + Width; }
            set { _width = value - Left; }
        }

        public int Bottom
        {
            get { return Top + Height; }
            set { _height = value - Top; }
        }

        /// <summary>The laid-out size: the layout params' fixed size, else the stand-in screen's width and the height it wraps.</summary>
        public int Width
        {
            get { return _width > 0 ? _width : StandIn.Android.Screen.SizeFor(LayoutParameters?.Width ?? -1, StandIn.Android.Screen.WidthPixels); }
        }

        public int Height
        {
            get { return _height > 0 ? _height : StandIn.Android.Screen.SizeFor(LayoutParameters?.Height ?? -2, StandIn.Android.Screen.HeightPixels); }
        }

        public int MeasuredWidth
        {
            get { return _measuredWidth > 0 ? _measuredWidth : Width; }
        }

        public int MeasuredHeight
        {
            get { return _measuredHeight > 0 ? _measuredHeight : Height; }
        }

        public int MeasuredWidthAndState
        {
            get { return MeasuredWidth; }
        }

        private int _measuredWidth;
        private int _measuredHeight;

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            _measuredWidth = measuredWidth;
            _measuredHeight = measuredHeight;
        }

        public int ScrollX { get; set; }

        public int ScrollY { get; set; }

        public void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        public void ScrollBy(int x, int y)
        {
            ScrollX += x;
            ScrollY += y;
        }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View view = this;
                while (view.Parent is View parent) view = parent;
                return view;
            }
        }

        public Drawable Background { get; set; }

        public void SetBackgroundColor(Color color)
        {
            Background = new ColorDrawable(color);
        }

        public void SetBackgroundResource(int resid)
        {
            Background = resid == 0 ? null : new StandIn.Android.ResourceDrawable(resid);
        }

        public void SetBackgroundDrawable(Drawable background)
        {
            Background = background;
        }

        public Android.Content.Res.ColorStateList BackgroundTintList { get; set; }

        public void SetLayerType(LayerType layerType, Paint paint)
        {
        }

        public bool IsShown
        {
            get
            {
                View view = this;
                while (view != null)
                {
                    if (view.Visibility != ViewStates.Visible) return false;
                    view = view.Parent as View;
                }
                return IsAttachedToWindow;
            }
        }

        public bool IsAttachedToWindow
        {
            get { return _attached; }
        }

        public IBinder WindowToken
        {
            get { return _attached ? StandIn.Android.Screen.WindowToken : null; }
        }

        public IBinder ApplicationWindowToken
        {
            get { return WindowToken; }
        }

        public Handler Handler
        {
            get { return _attached ? new Handler(Looper.MainLooper) : null; }
        }

        public ViewTreeObserver ViewTreeObserver
        {
            get { return _viewTreeObserver ?? (_viewTreeObserver = new ViewTreeObserver(this)); }
        }

        // ------------------------------------------------------------ attach / detach

        internal virtual void DispatchAttached(bool attached)
        {
            if (_attached == attached) return;
            _attached = attached;
            if (attached)
            {
                OnAttachedToWindow();
                ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this));
                _viewTreeObserver?.DispatchGlobalLayout();
            }
            else
            {
                OnDetachedFromWindow();
                ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs(this));
            }
        }

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        protected internal virtual void OnFinishInflate()
        {
        }

        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;

        public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;

        // ------------------------------------------------------------ measure and layout (no real layout here)

        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        }

        public void Layout(int l, int t, int r, int b)
        {
            bool changed = SetFrameCore(l, t, r, b);
            OnLayout(changed, l, t, r, b);
        }

        /// <summary>Sets the view's bounds; true when they changed (ImageView exposes this as SetFrame).</summary>
        internal virtual bool SetFrameCore(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r - l != _width || b - t != _height;
            Left = l;
            Top = t;
            _width = r - l;
            _height = b - t;
            return changed;
        }

        internal bool SetFrameBase(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r - l != _width || b - t != _height;
            Left = l;
            Top = t;
            _width = r - l;
            _height = b - t;
            return changed;
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public virtual void Draw(Canvas canvas)
        {
            OnDraw(canvas);
        }

        public void Invalidate()
        {
        }

        public void PostInvalidate()
        {
        }

        public virtual void RequestLayout()
        {
        }

        public void GetLocationOnScreen(int[] location)
        {
            location[0] = (int)X;
            location[1] = (int)Y;
        }

        public void GetLocationInWindow(int[] location)
        {
            GetLocationOnScreen(location);
        }

        public bool GetGlobalVisibleRect(Rect r)
        {
            r.Set(Left, Top, Right, Bottom);
            return IsShown;
        }

        public void GetHitRect(Rect outRect)
        {
            outRect.Set(Left, Top, Right, Bottom);
        }

        // ------------------------------------------------------------ focus

        private static View _focused;

        public bool IsFocused
        {
            get { return _focused == this; }
        }

        public bool HasFocus
        {
            get { return _focused != null && (_focused == this || _focused.IsDescendantOf(this)); }
        }

        internal bool IsDescendantOf(View ancestor)
        {
            var parent = Parent as View;
            while (parent != null)
            {
                if (parent == ancestor) return true;
                parent = parent.Parent as View;
            }
            return false;
        }

        public bool RequestFocus()
        {
            if (_focused == this) return true;
            var old = _focused;
            _focused = this;
            old?.RaiseFocusChange(false);
            RaiseFocusChange(true);
            return true;
        }

        public void ClearFocus()
        {
            if (_focused != this) return;
            _focused = null;
            RaiseFocusChange(false);
        }

        internal View FindFocus()
        {
            return _focused != null && (_focused == this || _focused.IsDescendantOf(this)) ? _focused : null;
        }

        private void RaiseFocusChange(bool hasFocus)
        {
            FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));
            _onFocusChangeListener?.OnFocusChange(this, hasFocus);
        }

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetOnFocusChangeListener(IOnFocusChangeListener listener)
        {
            _onFocusChangeListener = listener;
        }

        public IOnFocusChangeListener OnFocusChangeListener
        {
            get { return _onFocusChangeListener; }
            set { _onFocusChangeListener = value; }
        }

        // ------------------------------------------------------------ clicks and touches

        public event EventHandler Click;

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<KeyEventArgs> KeyPress;

        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public void SetOnClickListener(IOnClickListener listener)
        {
            _onClickListener = listener;
            Clickable = true;
        }

        public void SetOnLongClickListener(IOnLongClickListener listener)
        {
            _onLongClickListener = listener;
            LongClickable = true;
        }

        public void SetOnTouchListener(IOnTouchListener listener)
        {
            _onTouchListener = listener;
        }

        public void SetOnKeyListener(IOnKeyListener listener)
        {
        }

        public bool HasOnClickListeners
        {
            get { return _onClickListener != null || Click != null || OnClickMethodName != null; }
        }

        /// <summary>A tap as the user makes it: touch down/up through the touch handlers, then the click.</summary>
        public virtual bool PerformClick()
        {
            bool handled = false;
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
                handled = true;
            }
            if (_onClickListener != null)
            {
                _onClickListener.OnClick(this);
                handled = true;
            }
            if (OnClickMethodName != null)
            {
                var activity = StandIn.Android.ContextUtil.ActivityOf(Context);
                var method = activity?.GetType().GetMethod(OnClickMethodName, new[] { typeof(View) });
                if (method != null)
                {
                    method.Invoke(activity, new object[] { this });
                    handled = true;
                }
            }
            return handled;
        }

        public bool CallOnClick()
        {
            return PerformClick();
        }

        public virtual bool PerformLongClick()
        {
            bool handled = false;
            if (LongClick != null)
            {
                var args = new LongClickEventArgs(true);
                LongClick(this, args);
                handled = args.Handled;
            }
            if (!handled && _onLongClickListener != null) handled = _onLongClickListener.OnLongClick(this);
            if (!handled && (ContextMenuOwner != null || _contextMenuListener != null)) handled = ShowContextMenu();
            return handled;
        }

        /// <summary>Delivers a touch event through the touch listeners and OnTouchEvent.</summary>
        public bool DeliverTouch(MotionEvent e)
        {
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled) return true;
            }
            if (_onTouchListener != null && _onTouchListener.OnTouch(this, e)) return true;
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            return DeliverTouch(e);
        }

        internal bool RaiseKeyPress(KeyEvent e)
        {
            if (KeyPress == null) return false;
            var args = new KeyEventArgs(true, e.KeyCode, e);
            KeyPress(this, args);
            return args.Handled;
        }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        public bool PerformHapticFeedback(FeedbackConstants feedbackConstant)
        {
            return true;
        }

        // ------------------------------------------------------------ context menu

        internal Android.App.Activity ContextMenuOwner { get; set; }

        /// <summary>The support fragment that registered this view for a context menu (its callbacks get the menu).</summary>
        internal object ContextMenuFragment { get; set; }

        internal IContextMenuContextMenuInfo ContextMenuInfoForOpen { get; set; }

        public void SetOnCreateContextMenuListener(IOnCreateContextMenuListener listener)
        {
            _contextMenuListener = listener;
        }

        public bool ShowContextMenu()
        {
            var activity = ContextMenuOwner ?? StandIn.Android.ContextUtil.ActivityOf(Context);
            if (activity == null) return false;
            if (_contextMenuListener != null)
            {
                var menu = new StandIn.Android.ContextMenu(activity, this);
                _contextMenuListener.OnCreateContextMenu(menu, this, ContextMenuInfoForOpen);
                if (menu.Size() > 0) menu.Open();
                return true;
            }
            activity.OpenContextMenu(this);
            return true;
        }

        // ------------------------------------------------------------ finding views

        public View FindViewById(int id)
        {
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return FindViewTraversal(id) as T;
        }

        protected internal virtual View FindViewTraversal(int id)
        {
            return id == Id && id != NoId ? this : null;
        }

        public View FindViewWithTag(Java.Lang.Object tag)
        {
            return FindViewWithTagTraversal(tag);
        }

        internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            return tag != null && Equals(Tag, tag) ? this : null;
        }

        // ------------------------------------------------------------ posting and animation

        public bool Post(Action action)
        {
            StandIn.Android.UiQueue.Post(action, TimeSpan.Zero, this);
            return true;
        }

        public bool Post(Java.Lang.IRunnable action)
        {
            StandIn.Android.UiQueue.Post(action.Run, TimeSpan.Zero, this, action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            StandIn.Android.UiQueue.Post(action, TimeSpan.FromMilliseconds(delayMillis), this);
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis)
        {
            StandIn.Android.UiQueue.Post(action.Run, TimeSpan.FromMilliseconds(delayMillis), this, action);
            return true;
        }

        public bool RemoveCallbacks(Java.Lang.IRunnable action)
        {
            StandIn.Android.UiQueue.Remove(this, action);
            return true;
        }

        public bool RemoveCallbacks(Action action)
        {
            StandIn.Android.UiQueue.Remove(this, action);
            return true;
        }

        public void PostOnAnimation(Action action)
        {
            Post(action);
        }

        public ViewPropertyAnimator Animate()
        {
            return _animator ?? (_animator = new ViewPropertyAnimator(this));
        }

        public Android.Views.Animations.Animation Animation { get; private set; }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation.Start(this);
        }

        public void ClearAnimation()
        {
            Animation?.Cancel();
            Animation = null;
        }

        public void SetAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
        }

        public override string ToString()
        {
            var name = StandIn.Android.AndroidHost.Resources?.NameOfId(Id);
            return GetType().Name + (name != null ? "{" + name + "}" : "");
        }

        // ------------------------------------------------------------ nested types

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnLongClickListener : IJavaObject
        {
            bool OnLongClick(View v);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnFocusChangeListener : IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public interface IOnKeyListener : IJavaObject
        {
            bool OnKey(View v, Keycode keyCode, KeyEvent e);
        }

        public interface IOnCreateContextMenuListener : IJavaObject
        {
            void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo);
        }

        public interface IOnLayoutChangeListener : IJavaObject
        {
            void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom);
        }

        public interface IOnAttachStateChangeListener : IJavaObject
        {
            void OnViewAttachedToWindow(View attachedView);

            void OnViewDetachedFromWindow(View detachedView);
        }

        public static class MeasureSpec
        {
            public const int Unspecified = 0;
            public const int UnspecifiedSize = 0;
            public const int Exactly = 1073741824;
            public const int AtMost = -2147483648;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
            {
                return (size & 0x3fffffff) | (int)mode;
            }

            public static int GetSize(int measureSpec)
            {
                return measureSpec & 0x3fffffff;
            }

            public static MeasureSpecMode GetMode(int measureSpec)
            {
                return (MeasureSpecMode)(measureSpec & unchecked((int)0xc0000000));
            }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; private set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; private set; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; private set; }

            public KeyEvent Event { get; private set; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
            public int Left { get; set; }

            public int Top { get; set; }

            public int Right { get; set; }

            public int Bottom { get; set; }
        }

        public class ScrollChangeEventArgs : EventArgs
        {
            public int ScrollX { get; set; }

            public int ScrollY { get; set; }

            public int OldScrollX { get; set; }

            public int OldScrollY { get; set; }
        }

        public class ViewAttachedToWindowEventArgs : EventArgs
        {
            public ViewAttachedToWindowEventArgs(View attachedView)
            {
                AttachedView = attachedView;
            }

            public View AttachedView { get; private set; }
        }

        public class ViewDetachedFromWindowEventArgs : EventArgs
        {
            public ViewDetachedFromWindowEventArgs(View detachedView)
            {
                DetachedView = detachedView;
            }

            public View DetachedView { get; private set; }
        }
    
        public int PaddingStart { get { return PaddingLeft; } }

        public int PaddingEnd { get { return PaddingRight; } }

        public int MinimumWidth { get; private set; }

        public int MinimumHeight { get; private set; }

        public void SetMinimumWidth(int minWidth) { MinimumWidth = minWidth; }

        public void SetMinimumHeight(int minHeight) { MinimumHeight = minHeight; }

        public bool WillNotDraw { get; private set; }

        public void SetWillNotDraw(bool willNotDraw) { WillNotDraw = willNotDraw; }

        public bool RequestFocusFromTouch() { return RequestFocus(); }

        public float GetX() { return Left + TranslationX; }

        public float GetY() { return Top + TranslationY; }
    }
}
