// Stand-in for android.app.Dialog: a window over the activity (listed by the launcher's `show`; `back` cancels it).
using System;
using Android.Content;
using Android.Views;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private Window _window;
        private IDialogInterfaceOnKeyListener _keyListener;
        private IDialogInterfaceOnDismissListener _dismissListener;
        private IDialogInterfaceOnCancelListener _cancelListener;
        private bool _created;

        public Dialog(Context context)
        {
            Context = context;
            OwnerActivity = StandIn.Android.ContextUtil.ActivityOf(context);
        }

        public Dialog(Context context, int themeResId)
            : this(context)
        {
        }

        public Context Context { get; private set; }

        public Activity OwnerActivity { get; set; }

        public Window Window
        {
            get { return _window ?? (_window = new Window(Context)); }
        }

        public bool IsShowing { get; private set; }

        public bool Cancelable { get; private set; } = true;

        public string Title { get; private set; }

        public void SetTitle(string title)
        {
            Title = title;
        }

        public void SetTitle(int titleId)
        {
            Title = Context.GetString(titleId);
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetContentView(View view)
        {
            Window.SetContentView(view);
        }

        public void SetContentView(int layoutResID)
        {
            Window.SetContentView(layoutResID);
        }

        public View FindViewById(int id)
        {
            return Window.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Window.FindViewById(id) as T;
        }

        public void SetOnKeyListener(IDialogInterfaceOnKeyListener onKeyListener)
        {
            _keyListener = onKeyListener;
        }

        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener)
        {
            _dismissListener = listener;
        }

        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
        {
            _cancelListener = listener;
        }

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public event EventHandler ShowEvent;

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        public virtual void Show()
        {
            if (!_created)
            {
                _created = true;
                OnCreate(null);
            }
            if (IsShowing) return;
            IsShowing = true;
            OnStart();
            Window.DecorView.DispatchAttached(true);
            StandIn.Android.AndroidHost.Current.DialogShown(this);
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Hide()
        {
            IsShowing = false;
            StandIn.Android.AndroidHost.Current.DialogDismissed(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            StandIn.Android.AndroidHost.Current.DialogDismissed(this);
            Window.DecorView.DispatchAttached(false);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            _dismissListener?.OnDismiss(this);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            _cancelListener?.OnCancel(this);
            Dismiss();
        }

        /// <summary>The back key while the dialog shows: its key listener first, else it is cancelled if cancelable.</summary>
        public virtual void OnBackPressed()
        {
            if (_keyListener != null)
            {
                if (_keyListener.OnKey(this, Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back))) return;
                if (_keyListener.OnKey(this, Keycode.Back, new KeyEvent(KeyEventActions.Up, Keycode.Back))) return;
            }
            if (Cancelable) Cancel();
        }
    }
}
