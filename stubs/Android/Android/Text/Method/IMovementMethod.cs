// Stand-in for android.text.method.MovementMethod.
using Android.Runtime;

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject
    {
    }
}
