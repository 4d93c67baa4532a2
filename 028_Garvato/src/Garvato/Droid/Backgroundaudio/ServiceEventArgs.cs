using System;
using Android.Content;
using Android.OS;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// Raised when a bound service connects or disconnects. Binder is null once the service has
    /// gone.
    /// </summary>
    public class ServiceEventArgs : EventArgs
    {
        public ServiceEventArgs(ComponentName name, IBinder binder)
        {
            Name = name;
            Binder = binder;
        }

        public ComponentName Name { get; private set; }

        public IBinder Binder { get; private set; }

        public bool IsConnected
        {
            get { return Binder != null; }
        }
    }
}
