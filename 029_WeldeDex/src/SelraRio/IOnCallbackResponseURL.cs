/*
 * Binds a single-method Java callback that hands one string to its implementer, mapping the Java
 * method onResponseURL to OnResponseURL.
 */
using Android.OS;
using Android.Runtime;
using System;

namespace SelraRio
{
    [global::Android.Runtime.RegisterAttribute("com/telmevan/paymentgateway/onCallbackResponseURL", "", "SelraRio.IOnCallbackResponseURLInvoker")]
    public interface IOnCallbackResponseURL : IJavaObject
    {
        [global::Android.Runtime.RegisterAttribute ("onResponseURL", "(Ljava/lang/String;)V", "GetOnResponseURL_Ljava_lang_String_Handler:SelraRio.IOnCallbackResponseURLInvoker, Nokia.Music.Droid.LibraryBindings")]
        void OnResponseURL (string p0);
    }
}
