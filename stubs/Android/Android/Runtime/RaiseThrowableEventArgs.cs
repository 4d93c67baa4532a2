// Stand-in for Xamarin.Android's Android.Runtime.RaiseThrowableEventArgs.
using System;

namespace Android.Runtime
{
    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }
}
