// Stand-in for android.text.Editable.
namespace Android.Text
{
    public interface IEditable : Java.Lang.ICharSequence
    {
        void Clear();
    }
}
