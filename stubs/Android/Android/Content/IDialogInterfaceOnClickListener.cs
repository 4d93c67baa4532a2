// Stand-in for android.content.DialogInterface.OnClickListener.
using Android.Runtime;

namespace Android.Content
{
    public interface IDialogInterfaceOnClickListener : IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }
}
