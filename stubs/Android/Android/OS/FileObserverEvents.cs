// Stand-in for Xamarin.Android's Android.OS.FileObserverEvents.
using System;

namespace Android.OS
{
    [Flags]
    public enum FileObserverEvents
    {
        Access = 1,
        Modify = 2,
        Attrib = 4,
        CloseWrite = 8,
        CloseNowrite = 16,
        Open = 32,
        MovedFrom = 64,
        MovedTo = 128,
        Create = 256,
        Delete = 512,
        DeleteSelf = 1024,
        MoveSelf = 2048,
        AllEvents = 4095,
    }
}
