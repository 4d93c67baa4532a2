using System;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace WeldeDex
{
	/// <summary>
	/// Binds the existing Java class Junoapp. DoNotGenerateAcw means no Java wrapper is produced
	/// for it.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/telmevan/similarfunctions/Junoapp", DoNotGenerateAcw=true)]
	public class Junoapp : global::Java.Lang.Object
	{

		/// <summary>
		/// Static field ID for the Java boolean "mAppinfoflag". It is resolved lazily by either
		/// accessor.
		/// </summary>
		static IntPtr mAppinfoflag_jfieldId;

		/// <summary>
		/// A static Java boolean, signature "Z". Its value is shared across the whole process
		/// through the Java class.
		/// </summary>
		[Register ("mAppinfoflag")]
		public static bool MAppinfoflag {
			get {
				if (mAppinfoflag_jfieldId == IntPtr.Zero)
					mAppinfoflag_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "mAppinfoflag", "Z");
				return JNIEnv.GetStaticBooleanField (class_ref, mAppinfoflag_jfieldId);
			}
			set {
				if (mAppinfoflag_jfieldId == IntPtr.Zero)
					mAppinfoflag_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "mAppinfoflag", "Z");
				try {
					JNIEnv.SetStaticField (class_ref, mAppinfoflag_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Instance field ID for mOutgoingCallRegister. The ID itself is static, but each read or
		/// write targets this object's Handle.
		/// </summary>
		static IntPtr mOutgoingCallRegister_jfieldId;

		/// <summary>
		/// The receiver object stored in the Java instance field. Reading it returns the live Java
		/// receiver, not a copy.
		/// </summary>
		[Register ("mOutgoingCallRegister")]
		public global::Android.Content.BroadcastReceiver MOutgoingCallRegister {
			get {
				if (mOutgoingCallRegister_jfieldId == IntPtr.Zero)
					mOutgoingCallRegister_jfieldId = JNIEnv.GetFieldID (class_ref, "mOutgoingCallRegister", "Landroid/content/BroadcastReceiver;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mOutgoingCallRegister_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Android.Content.BroadcastReceiver> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mOutgoingCallRegister_jfieldId == IntPtr.Zero)
					mOutgoingCallRegister_jfieldId = JNIEnv.GetFieldID (class_ref, "mOutgoingCallRegister", "Landroid/content/BroadcastReceiver;");

				// The temporary local reference is released in finally. A null value clears the
				// Java field.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mOutgoingCallRegister_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached global reference to the Junoapp Java class. It stays zero until class_ref is
		/// first read.
		/// </summary>
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/telmevan/similarfunctions/Junoapp", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Junoapp); }
		}

		/// <summary>
		/// Used by the runtime when Java hands over an existing Junoapp, for example from
		/// getInstance.
		/// </summary>
		protected Junoapp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static Delegate cb_getBrodcastreceiver;
#pragma warning disable 0169
		static Delegate GetGetBrodcastreceiverHandler ()
		{
			if (cb_getBrodcastreceiver == null)
				cb_getBrodcastreceiver = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBrodcastreceiver);
			return cb_getBrodcastreceiver;
		}

		/// <summary>
		/// This callback returns an object reference, so it passes back a new local handle instead
		/// of building a string.
		/// </summary>
		static IntPtr n_GetBrodcastreceiver (IntPtr jnienv, IntPtr native__this)
		{
			global::WeldeDex.Junoapp __this = global::Java.Lang.Object.GetObject<global::WeldeDex.Junoapp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Brodcastreceiver);
		}
#pragma warning restore 0169

		static IntPtr id_getBrodcastreceiver;
		public virtual unsafe global::Android.Content.BroadcastReceiver Brodcastreceiver {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='Junoapp']/method[@name='getBrodcastreceiver' and count(parameter)=0]"
			[Register ("getBrodcastreceiver", "()Landroid/content/BroadcastReceiver;", "GetGetBrodcastreceiverHandler")]
			get {
				if (id_getBrodcastreceiver == IntPtr.Zero)
					id_getBrodcastreceiver = JNIEnv.GetMethodID (class_ref, "getBrodcastreceiver", "()Landroid/content/BroadcastReceiver;");

				try {
					// An exact type uses a virtual call and a managed subclass uses a non-virtual
					// call on the Java class, the same rule as in DD.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Android.Content.BroadcastReceiver> (JNIEnv.CallObjectMethod  (Handle, id_getBrodcastreceiver), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Android.Content.BroadcastReceiver> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBrodcastreceiver", "()Landroid/content/BroadcastReceiver;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getInstance;
		/// <summary>
		/// A static Java call, so no virtual or non-virtual choice is made. Repeated reads return
		/// whatever instance Java's getInstance gives back, wrapped each time.
		/// </summary>
		public static unsafe global::WeldeDex.Junoapp Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='Junoapp']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lcom/telmevan/similarfunctions/Junoapp;", "GetGetInstanceHandler")]
			get {
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/telmevan/similarfunctions/Junoapp;");

				try {
					// The returned local reference is owned by the wrapper. A null result from
					// Java yields null.
					return global::Java.Lang.Object.GetObject<global::WeldeDex.Junoapp> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for getmContext, cached so Java can call managed overrides.
		/// </summary>
		static Delegate cb_getmContext;
#pragma warning disable 0169
		static Delegate GetGetmContextHandler ()
		{
			if (cb_getmContext == null)
				cb_getmContext = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetmContext);
			return cb_getmContext;
		}

		static IntPtr n_GetmContext (IntPtr jnienv, IntPtr native__this)
		{
			global::WeldeDex.Junoapp __this = global::Java.Lang.Object.GetObject<global::WeldeDex.Junoapp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetmContext ());
		}
#pragma warning restore 0169

		static IntPtr id_getmContext;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='Junoapp']/method[@name='getmContext' and count(parameter)=0]"
		[Register ("getmContext", "()Landroid/content/Context;", "GetGetmContextHandler")]
		public virtual unsafe global::Android.Content.Context GetmContext ()
		{
			if (id_getmContext == IntPtr.Zero)
				id_getmContext = JNIEnv.GetMethodID (class_ref, "getmContext", "()Landroid/content/Context;");

			try {
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (JNIEnv.CallObjectMethod  (Handle, id_getmContext), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getmContext", "()Landroid/content/Context;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// This callback returns nothing, so it is an Action rather than a Func.
		/// </summary>
		static Delegate cb_setmContext_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetSetmContext_Landroid_content_Context_Handler ()
		{
			if (cb_setmContext_Landroid_content_Context_ == null)
				cb_setmContext_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetmContext_Landroid_content_Context_);
			return cb_setmContext_Landroid_content_Context_;
		}

		static void n_SetmContext_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::WeldeDex.Junoapp __this = global::Java.Lang.Object.GetObject<global::WeldeDex.Junoapp> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Context is wrapped without ownership, because Java keeps the reference for the
			// duration of the call.
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetmContext (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setmContext_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='Junoapp']/method[@name='setmContext' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("setmContext", "(Landroid/content/Context;)V", "GetSetmContext_Landroid_content_Context_Handler")]
		public virtual unsafe void SetmContext (global::Android.Content.Context p0)
		{
			if (id_setmContext_Landroid_content_Context_ == IntPtr.Zero)
				id_setmContext_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "setmContext", "(Landroid/content/Context;)V");

			try {
				// One slot for the single Context argument. It is stack-allocated and valid only
				// during this call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setmContext_Landroid_content_Context_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setmContext", "(Landroid/content/Context;)V"), __args);
			} finally {
			}
		}

	}
}
