// Stand-in for Xamarin.Android's Android.Runtime.JNINativeWrapper (no Java VM calls back; the delegate is kept as is).
using System;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }
}
