// Stand-in for android.os.Binder. Bound services run in this process, so Transact calls OnTransact directly (the
// Parcel keeps values in order, as the real one does).
namespace Android.OS
{
    public class Binder : Java.Lang.Object, IBinder
    {
        private IInterface _owner;
        private string _descriptor;

        public Binder()
        {
        }

        public void AttachInterface(IInterface owner, string descriptor)
        {
            _owner = owner;
            _descriptor = descriptor;
        }

        public virtual IInterface QueryLocalInterface(string descriptor)
        {
            return descriptor == _descriptor ? _owner : null;
        }

        public bool Transact(int code, Parcel data, Parcel reply, TransactionFlags flags)
        {
            data.SetDataPosition(0);
            bool handled;
            lock (this)
            {
                // The receiving side always has a reply parcel, even when the caller wants no answer.
                handled = OnTransact(code, data, reply ?? Parcel.Obtain(), flags);
            }
            if (reply != null) reply.SetDataPosition(0);
            return handled;
        }

        protected virtual bool OnTransact(int code, Parcel data, Parcel reply, TransactionFlags flags)
        {
            if (code == BinderConsts.InterfaceTransaction)
            {
                reply.WriteString(_descriptor);
                return true;
            }
            return false;
        }

        public bool IsBinderAlive
        {
            get { return true; }
        }

        public bool PingBinder()
        {
            return true;
        }

        public string InterfaceDescriptor
        {
            get { return _descriptor; }
        }

        public static int CallingUid
        {
            get { return Process.MyUid(); }
        }

        public static int CallingPid
        {
            get { return Process.MyPid(); }
        }
    }
}
