// Stand-in for android.widget.Checkable.
using Android.Runtime;

namespace Android.Widget
{
    public interface ICheckable : IJavaObject
    {
        bool Checked { get; set; }

        void Toggle();
    }
}
