// Stand-in for android.os.IBinder.
using Android.Runtime;

namespace Android.OS
{
    public interface IBinder : IJavaObject
    {
        IInterface QueryLocalInterface(string descriptor);

        bool Transact(int code, Parcel data, Parcel reply, TransactionFlags flags);

        bool IsBinderAlive { get; }

        bool PingBinder();

        string InterfaceDescriptor { get; }
    }
}
