// Stand-in for android.text.TextWatcher.
using Android.Runtime;

namespace Android.Text
{
    public interface ITextWatcher : IJavaObject
    {
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);

        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);

        void AfterTextChanged(IEditable s);
    }
}
