// Stand-in for android.app.AlertDialog: title, message, optional view and up to three buttons (ids android:button1..3).
using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;
        public const int ButtonNeutral = -3;

        private readonly Button[] _buttons = new Button[3];
        private readonly EventHandler<DialogClickEventArgs>[] _handlers = new EventHandler<DialogClickEventArgs>[3];

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        public string Message { get; private set; }

        public View View { get; private set; }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void SetView(View view)
        {
            View = view;
        }

        public Button GetButton(int whichButton)
        {
            Build();
            return _buttons[-whichButton - 1];
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            int index = -whichButton - 1;
            _handlers[index] = handler;
            _labels[index] = text;
        }

        private readonly string[] _labels = new string[3];
        private bool _built;

        private void Build()
        {
            if (_built) return;
            _built = true;
            var root = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (Title != null) root.AddView(new TextView(Context) { Text = Title, Id = 16908310 });
            if (Message != null) root.AddView(new TextView(Context) { Text = Message, Id = 16908299 });
            if (View != null)
            {
                if (View.Parent is ViewGroup parent) parent.RemoveView(View);
                root.AddView(View);
            }
            for (int i = 0; i < 3; i++)
            {
                if (_labels[i] == null) continue;
                int which = -(i + 1);
                var handler = _handlers[i];
                var button = new Button(Context) { Text = _labels[i], Id = 16908313 + i };
                button.Click += (s, e) =>
                {
                    handler?.Invoke(this, new DialogClickEventArgs(which));
                    Dismiss();
                };
                _buttons[i] = button;
                root.AddView(button);
            }
            SetContentView(root);
        }

        public override void Show()
        {
            Build();
            base.Show();
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private string _title;
            private string _message;
            private View _view;
            private bool _cancelable = true;
            private readonly string[] _labels = new string[3];
            private readonly EventHandler<DialogClickEventArgs>[] _handlers = new EventHandler<DialogClickEventArgs>[3];
            private IDialogInterfaceOnKeyListener _keyListener;

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder(Context context, int themeResId)
                : this(context)
            {
            }

            public Builder SetTitle(string title) { _title = title; return this; }
            public Builder SetTitle(int titleId) { _title = _context.GetString(titleId); return this; }
            public Builder SetMessage(string message) { _message = message; return this; }
            public Builder SetMessage(int messageId) { _message = _context.GetString(messageId); return this; }
            public Builder SetView(View view) { _view = view; return this; }
            public Builder SetCancelable(bool cancelable) { _cancelable = cancelable; return this; }
            public Builder SetIcon(int iconId) { return this; }
            public Builder SetOnKeyListener(IDialogInterfaceOnKeyListener listener) { _keyListener = listener; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _labels[0] = text; _handlers[0] = handler; return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetPositiveButton(_context.GetString(textId), handler); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _labels[1] = text; _handlers[1] = handler; return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) { return SetNegativeButton(_context.GetString(textId), handler); }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _labels[2] = text; _handlers[2] = handler; return this; }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                dialog.SetTitle(_title);
                dialog.SetMessage(_message);
                dialog.SetView(_view);
                dialog.SetCancelable(_cancelable);
                if (_keyListener != null) dialog.SetOnKeyListener(_keyListener);
                for (int i = 0; i < 3; i++)
                {
                    if (_labels[i] != null) dialog.SetButton(-(i + 1), _labels[i], _handlers[i]);
                }
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
