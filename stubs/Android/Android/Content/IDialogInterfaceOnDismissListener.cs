// Stand-in for android.content.DialogInterface.OnDismissListener.
using Android.Runtime;

namespace Android.Content
{
    public interface IDialogInterfaceOnDismissListener : IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }
}
