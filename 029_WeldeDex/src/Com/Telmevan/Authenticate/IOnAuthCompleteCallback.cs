/*
 * Binds a one-method Java callback interface, so managed code can implement it to receive two
 * strings from Java, or call a Java implementation through the named invoker type.
 */
using System;
using Android.Runtime;

namespace Com.Telmevan.Authenticate
{
    [global::Android.Runtime.RegisterAttribute("com/telmevan/authenticate/OnAuthCompleteCallback", "", "Com.Telmevan.Authenticate.IOnAuthCompleteCallbackInvoker")]
    public interface IOnAuthCompleteCallback : IJavaObject
    {
        [global::Android.Runtime.RegisterAttribute ("onAuthComplete", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnAuthComplete_Ljava_lang_String_Ljava_lang_String_Handler:Com.Telmevan.Authenticate.IOnAuthCompleteCallbackInvoker, Nokia.Music.Droid.LibraryBindings")]
        void OnAuthComplete (string p0, string p1);
    }
}
