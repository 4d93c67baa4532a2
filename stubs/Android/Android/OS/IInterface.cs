// Stand-in for android.os.IInterface.
using Android.Runtime;

namespace Android.OS
{
    public interface IInterface : IJavaObject
    {
        IBinder AsBinder();
    }
}
