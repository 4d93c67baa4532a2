// Stand-in for android.view.inputmethod.InputMethodManager (the soft keyboard's state only).
using Android.OS;
using Android.Views;

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsKeyboardShown { get; private set; }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            IsKeyboardShown = false;
            return true;
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            IsKeyboardShown = true;
            return true;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
            IsKeyboardShown = !IsKeyboardShown;
        }

        public bool IsActive
        {
            get { return IsKeyboardShown; }
        }
    }
}
