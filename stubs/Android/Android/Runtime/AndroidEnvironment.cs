// Stand-in for Xamarin.Android's Android.Runtime.AndroidEnvironment: raised for managed exceptions no code caught.
using System;

namespace Android.Runtime
{
    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>The host calls this for an exception that escaped the app's code.</summary>
        public static bool RaiseUnhandled(Exception exception)
        {
            var handler = UnhandledExceptionRaiser;
            if (handler == null) return false;
            var args = new RaiseThrowableEventArgs(exception);
            handler(null, args);
            return args.Handled;
        }
    }
}
