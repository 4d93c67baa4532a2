/*
 * Exposes the Java interface com.android.internal.telephony.ITelephony to managed code, with each
 * member tagged so the Android runtime can match it to a Java method by name and JNI signature.
 * Calls made from C# go through the invoker type named on the interface, which wraps a Java object
 * that already implements it. Calls arriving from Java go the other way, through the handler named
 * before the comma in each connector string. Parameterless getters surface as read-only properties
 * and the rest stay methods. The interface itself holds no state and imposes no call order.
 */
using System;
using System.Collections;
using Android.Runtime;
using Android.OS;

namespace Com.Android.Internal.Telephony
{
    /// <summary>
    /// The three arguments are the Java type path, written with slashes instead of dots, an empty
    /// signature because types carry none, and the managed invoker type that wraps a Java-side
    /// implementation for calls from C#.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("com/android/internal/telephony/ITelephony", "", "Com.Android.Internal.Telephony.ITelephonyInvoker")]
    public interface ITelephony : global::Android.Runtime.IJavaObject

    {
        /// <summary>
        /// The attribute sits on the get accessor rather than the property because the accessor is
        /// what maps to the Java method getActivePhoneType. "()I" means no arguments and an int
        /// return. The connector names a static handler method on the invoker type and the assembly
        /// to load it from. Renaming either side without updating this string breaks the lookup at
        /// runtime, not at compile time.
        /// </summary>
        int ActivePhoneType {
            [global::Android.Runtime.RegisterAttribute ("getActivePhoneType", "()I", "GetGetActivePhoneTypeHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        /// <summary>
        /// A "Ljava/util/List;" return is bound to the non-generic IList. Element types are
        /// therefore unchecked at compile time, and callers must cast each item themselves.
        /// </summary>
        IList AllCellInfo {
            [global::Android.Runtime.RegisterAttribute ("getAllCellInfo", "()Ljava/util/List;", "GetGetAllCellInfoHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        int CallState {
            [global::Android.Runtime.RegisterAttribute ("getCallState", "()I", "GetGetCallStateHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        int CdmaEriIconIndex {
            [global::Android.Runtime.RegisterAttribute ("getCdmaEriIconIndex", "()I", "GetGetCdmaEriIconIndexHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        int CdmaEriIconMode {
            [global::Android.Runtime.RegisterAttribute ("getCdmaEriIconMode", "()I", "GetGetCdmaEriIconModeHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        /// <summary>
        /// The "()Ljava/lang/String;" return maps to a managed string. Java object types are always
        /// written in the L...; form, with slashes in the package path.
        /// </summary>
        string CdmaEriText {
            [global::Android.Runtime.RegisterAttribute ("getCdmaEriText", "()Ljava/lang/String;", "GetGetCdmaEriTextHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        /// <summary>
        /// The return type android.os.Bundle maps straight to the Android.OS.Bundle binding brought
        /// in by the using directive, so no conversion type is needed.
        /// </summary>
        Bundle CellLocation {
            [global::Android.Runtime.RegisterAttribute ("getCellLocation", "()Landroid/os/Bundle;", "GetGetCellLocationHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        int DataActivity {
            [global::Android.Runtime.RegisterAttribute ("getDataActivity", "()I", "GetGetDataActivityHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        int DataNetworkType {
            [global::Android.Runtime.RegisterAttribute ("getDataNetworkType", "()I", "GetGetDataNetworkTypeHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        int DataState {
            [global::Android.Runtime.RegisterAttribute ("getDataState", "()I", "GetGetDataStateHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        /// <summary>
        /// "()Z" returns a Java boolean, surfaced as bool. The Java name hasIccCard has no get
        /// prefix, yet the member still becomes a property, named after the Java method with its
        /// first letter capitalised.
        /// </summary>
        bool HasIccCard {
            [global::Android.Runtime.RegisterAttribute ("hasIccCard", "()Z", "GetHasIccCardHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        bool IsDataConnectivityPossible {
            [global::Android.Runtime.RegisterAttribute ("isDataConnectivityPossible", "()Z", "GetIsDataConnectivityPossibleHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        bool IsIdle {
            [global::Android.Runtime.RegisterAttribute ("isIdle", "()Z", "GetIsIdleHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        bool IsOffhook {
            [global::Android.Runtime.RegisterAttribute ("isOffhook", "()Z", "GetIsOffhookHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        bool IsRadioOn {
            [global::Android.Runtime.RegisterAttribute ("isRadioOn", "()Z", "GetIsRadioOnHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        bool IsRinging {
            [global::Android.Runtime.RegisterAttribute ("isRinging", "()Z", "GetIsRingingHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        bool IsSimPinEnabled {
            [global::Android.Runtime.RegisterAttribute ("isSimPinEnabled", "()Z", "GetIsSimPinEnabledHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        int LteOnCdmaMode {
            [global::Android.Runtime.RegisterAttribute ("getLteOnCdmaMode", "()I", "GetGetLteOnCdmaModeHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        int NetworkType {
            [global::Android.Runtime.RegisterAttribute ("getNetworkType", "()I", "GetGetNetworkTypeHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        int VoiceMessageCount {
            [global::Android.Runtime.RegisterAttribute ("getVoiceMessageCount", "()I", "GetGetVoiceMessageCountHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }

        int VoiceNetworkType {
            [global::Android.Runtime.RegisterAttribute ("getVoiceNetworkType", "()I", "GetGetVoiceNetworkTypeHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")] get;
        }
        /// <summary>
        /// From here on every member is a method. "()V" means no arguments and a void return.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("answerRingingCall", "()V", "GetAnswerRingingCallHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        void AnswerRingingCall ();

        /// <summary>
        /// The names p0 and p1 carry no meaning; only position reaches Java. The signature lists
        /// two java.lang.String arguments in order, so swapping them at a call site compiles but
        /// feeds the wrong Java parameters.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("call", "(Ljava/lang/String;Ljava/lang/String;)V", "GetCall_Ljava_lang_String_Ljava_lang_String_Handler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        void Call (string p0, string p1);

        [global::Android.Runtime.RegisterAttribute ("cancelMissedCallsNotification", "()V", "GetCancelMissedCallsNotificationHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        void CancelMissedCallsNotification ();

        [global::Android.Runtime.RegisterAttribute ("dial", "(Ljava/lang/String;)V", "GetDial_Ljava_lang_String_Handler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        void Dial (string p0);

        /// <summary>
        /// "(Ljava/lang/String;)I" takes one string and returns a Java int. The binding passes the
        /// number through without interpreting it, and EnableApnType below has the same shape.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("disableApnType", "(Ljava/lang/String;)I", "GetDisableApnType_Ljava_lang_String_Handler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        int DisableApnType (string p0);

        /// <summary>
        /// A "()Z" member that is not a getter stays a method returning bool. The boolean is passed
        /// through as the Java side returns it.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("disableDataConnectivity", "()Z", "GetDisableDataConnectivityHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool DisableDataConnectivity ();

        [global::Android.Runtime.RegisterAttribute ("disableLocationUpdates", "()V", "GetDisableLocationUpdatesHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        void DisableLocationUpdates ();

        [global::Android.Runtime.RegisterAttribute ("enableApnType", "(Ljava/lang/String;)I", "GetEnableApnType_Ljava_lang_String_Handler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        int EnableApnType (string p0);

        [global::Android.Runtime.RegisterAttribute ("enableDataConnectivity", "()Z", "GetEnableDataConnectivityHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool EnableDataConnectivity ();

        [global::Android.Runtime.RegisterAttribute ("enableLocationUpdates", "()V", "GetEnableLocationUpdatesHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        void EnableLocationUpdates ();

        [global::Android.Runtime.RegisterAttribute ("endCall", "()Z", "GetEndCallHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool EndCall ();

        /// <summary>
        /// This getter takes an argument, so it stays a method, since only the parameterless
        /// getters above became properties. Its List result is again the untyped IList.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("getNeighboringCellInfo", "(Ljava/lang/String;)Ljava/util/List;", "GetGetNeighboringCellInfo_Ljava_lang_String_Handler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        IList GetNeighboringCellInfo (string p0);

        [global::Android.Runtime.RegisterAttribute ("handlePinMmi", "(Ljava/lang/String;)Z", "GetHandlePinMmi_Ljava_lang_String_Handler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool HandlePinMmi (string p0);

        [global::Android.Runtime.RegisterAttribute ("needsOtaServiceProvisioning", "()Z", "GetNeedsOtaServiceProvisioningHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool NeedsOtaServiceProvisioning ();

        /// <summary>
        /// "(I)V" takes a single Java int, which is 32-bit like C# int, so the value crosses
        /// unchanged.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("setCellInfoListRate", "(I)V", "GetSetCellInfoListRate_IHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        void SetCellInfoListRate (int p0);

        /// <summary>
        /// "(Z)Z" takes and returns a boolean. SetRadio and SetRadioPower share this exact
        /// signature and differ only by Java name, so the name string in the attribute alone
        /// decides which Java method runs.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("setRadio", "(Z)Z", "GetSetRadio_ZHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool SetRadio (bool p0);

        [global::Android.Runtime.RegisterAttribute ("setRadioPower", "(Z)Z", "GetSetRadioPower_ZHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool SetRadioPower (bool p0);

        [global::Android.Runtime.RegisterAttribute ("showCallScreen", "()Z", "GetShowCallScreenHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool ShowCallScreen ();

        /// <summary>
        /// This member has the same "(Z)Z" shape as the radio setters. Its parameterless
        /// counterpart above is bound separately, because Java overloads by name and signature each
        /// need their own registration.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("showCallScreenWithDialpad", "(Z)Z", "GetShowCallScreenWithDialpad_ZHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool ShowCallScreenWithDialpad (bool p0);

        [global::Android.Runtime.RegisterAttribute ("silenceRinger", "()V", "GetSilenceRingerHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        void SilenceRinger ();

        /// <summary>
        /// A single string goes in and a boolean comes back. SupplyPuk below takes two strings, and
        /// as with Call only their order links them to the Java parameters.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("supplyPin", "(Ljava/lang/String;)Z", "GetSupplyPin_Ljava_lang_String_Handler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool SupplyPin (string p0);

        [global::Android.Runtime.RegisterAttribute ("supplyPuk", "(Ljava/lang/String;Ljava/lang/String;)Z", "GetSupplyPuk_Ljava_lang_String_Ljava_lang_String_Handler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        bool SupplyPuk (string p0, string p1);

        [global::Android.Runtime.RegisterAttribute ("toggleRadioOnOff", "()V", "GetToggleRadioOnOffHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        void ToggleRadioOnOff ();

        /// <summary>
        /// The last member is another "()V" method. Adding a member here means adding a matching
        /// handler to the invoker type named in its connector string.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("updateServiceLocation", "()V", "GetUpdateServiceLocationHandler:Com.Android.Internal.Telephony.ITelephonyInvoker, Nokia.Music.Droid.LibraryBindings")]
        void UpdateServiceLocation ();

    }
}
