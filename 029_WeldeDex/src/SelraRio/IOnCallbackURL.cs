/*
 * Binds a Java callback that receives two strings. Its parameters carry names, Url and
 * responsepoints, but only their order reaches the Java side.
 */
using System;
using Android.Runtime;

namespace SelraRio
{
    [global::Android.Runtime.RegisterAttribute("com/telmevan/paymentgateway/onCallbackURL", "", "SelraRio.IOnCallbackURLInvoker")]
    public interface IOnCallbackURL : global::Android.Runtime.IJavaObject
    {
        [global::Android.Runtime.RegisterAttribute ("onCallback", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnCallback_Ljava_lang_String_Ljava_lang_String_Handler:SelraRio.IOnCallbackURLInvoker, Nokia.Music.Droid.LibraryBindings")]
        void OnCallback (string Url, string responsepoints);
    }
}
