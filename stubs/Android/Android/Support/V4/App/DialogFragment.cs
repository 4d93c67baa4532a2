// Stand-in for the support library's DialogFragment: shows its dialog while started; a dismissed dialog removes it.
using System;
using Android.App;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class DialogFragment : Fragment, Android.Content.IDialogInterfaceOnDismissListener, Android.Content.IDialogInterfaceOnCancelListener
    {
        public const int StyleNormal = 0;
        public const int StyleNoTitle = 1;
        public const int StyleNoFrame = 2;
        public const int StyleNoInput = 3;

        private bool _dismissed;

        public DialogFragment()
        {
        }

        protected DialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Dialog Dialog { get; private set; }

        public bool ShowsDialog { get; set; } = true;

        public bool Cancelable { get; set; } = true;

        public int Theme { get; private set; }

        public void SetStyle(int style, int theme)
        {
            Theme = theme;
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Dialog(Activity, Theme);
        }

        public virtual void Show(FragmentManager manager, string tag)
        {
            _dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            _dismissed = false;
            transaction.Add(this, tag);
            return transaction.Commit();
        }

        public virtual void Dismiss()
        {
            DismissInternal();
        }

        public virtual void DismissAllowingStateLoss()
        {
            DismissInternal();
        }

        private void DismissInternal()
        {
            if (_dismissed) return;
            _dismissed = true;
            if (Dialog != null && Dialog.IsShowing) Dialog.Dismiss();
            if (Manager != null && IsAdded) Manager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        public void SetCancelable(bool cancelable)
        {
            Cancelable = cancelable;
            Dialog?.SetCancelable(cancelable);
        }

        internal override void OnStateReached()
        {
            if (!ShowsDialog) return;
            if (State == ActivityCreated && Dialog == null)
            {
                Dialog = OnCreateDialog(null);
                if (View != null && View.Parent == null) Dialog.SetContentView(View);
                Dialog.SetCancelable(Cancelable);
                Dialog.SetOnCancelListener(this);
                Dialog.SetOnDismissListener(this);
            }
            else if (State == Started && Dialog != null && !Dialog.IsShowing && !_dismissed)
            {
                Dialog.Show();
            }
            else if (State <= Created && Dialog != null)
            {
                var dialog = Dialog;
                Dialog = null;
                _dismissed = true;
                if (dialog.IsShowing) dialog.Dismiss();
            }
        }

        public virtual void OnDismiss(Android.Content.IDialogInterface dialog)
        {
            if (!_dismissed) DismissInternal();
        }

        public virtual void OnCancel(Android.Content.IDialogInterface dialog)
        {
        }
    }
}
