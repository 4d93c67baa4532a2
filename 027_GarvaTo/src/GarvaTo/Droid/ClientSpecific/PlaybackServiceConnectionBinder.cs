/*
 * Stores a binder and raises ConnectionChanged with empty arguments on every assignment of
 * Connection, including null or an unchanged value, so subscribers must read Connection themselves
 * to learn the new state.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Nokia.Music;

namespace GarvaTo.Droid.ClientSpecific
{
    public class PlaybackServiceConnectionBinder
    {
        private IBinder _connection;

        private void OnConnectionChanged(EventArgs e)
        {
            // The handler is copied to a local so that the null check and the call use the same
            // delegate.
            EventHandler handler = ConnectionChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public IBinder Connection
        {
            get { return _connection; }
            set
            {
                _connection = value;
                OnConnectionChanged(EventArgs.Empty);
            }
        }

        public event EventHandler ConnectionChanged;
    }
}
