using System;
using Android.Content;
using Android.OS;

namespace GarvaTo.Droid.BackgroundAudio
{
    /// <summary>
    /// Service connection that remembers whether it is connected and raises events when the
    /// service connects or goes away.
    /// </summary>
    public class BoundedServiceConnection : Java.Lang.Object, IBoundedServiceConnection
    {
        public bool IsConnected { get; private set; }

        public IBinder Binder { get; private set; }

        public event EventHandler<ServiceEventArgs> ServiceConnected;

        public event EventHandler ServiceDisconnected;

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            IsConnected = true;
            Binder = service;
            var handler = ServiceConnected;
            if (handler != null)
            {
                handler(this, new ServiceEventArgs(name, service));
            }
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            IsConnected = false;
            Binder = null;
            var handler = ServiceDisconnected;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
