// Stand-in for android.content.DialogInterface.OnKeyListener.
using Android.Runtime;
using Android.Views;

namespace Android.Content
{
    public interface IDialogInterfaceOnKeyListener : IJavaObject
    {
        bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e);
    }
}
