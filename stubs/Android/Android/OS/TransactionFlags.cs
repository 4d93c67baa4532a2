// Stand-in for Xamarin.Android's Android.OS.TransactionFlags.
using System;

namespace Android.OS
{
    [Flags]
    public enum TransactionFlags
    {
        None = 0,
        Oneway = 1,
    }
}
