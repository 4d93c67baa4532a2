// Stand-in for android.os.RemoteException: the other side of a binder call has gone.
namespace Android.OS
{
    public class RemoteException : Java.Lang.Exception
    {
        public RemoteException()
        {
        }

        public RemoteException(string message)
            : base(message)
        {
        }
    }
}
