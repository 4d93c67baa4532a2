// Stand-in support: trace output of the Android MvvmCross stand-in.
using Cirrious.CrossCore.Platform;

namespace Cirrious.CrossCore.Droid.Platform
{
    internal static class MvxTraceHelper
    {
        public static void Warning(string message, params object[] args)
        {
            MvxTrace.Warning(message, args);
        }
    }
}
