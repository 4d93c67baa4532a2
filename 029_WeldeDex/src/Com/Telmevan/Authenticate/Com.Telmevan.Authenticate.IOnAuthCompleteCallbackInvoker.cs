/*
 * Lets managed code call a Java object that implements the Java callback interface as an
 * IOnAuthCompleteCallback, and routes Java calls of onAuthComplete to a managed implementation.
 * The constructor checks the handle's type, then keeps a global reference to the object's runtime
 * class. OnAuthComplete uses that class to find the method ID and passes the call to Java. The
 * static handler goes the other way, turning raw JNI pointers into managed values. Dispose
 * releases the class reference.
 */
using System;
using Android.Runtime;

namespace Com.Telmevan.Authenticate {

	[global::Android.Runtime.RegisterAttribute ("com/telmevan/authenticate/OnAuthCompleteCallback", DoNotGenerateAcw=true)]
	internal class IOnAuthCompleteCallbackInvoker : Java.Lang.Object, IOnAuthCompleteCallback {
		public static IOnAuthCompleteCallback GetObject (System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnAuthCompleteCallback> (handle, transfer);
		}

		static System.IntPtr Validate (System.IntPtr handle)
		{
			// Validate runs inside the base constructor call, so a handle of the wrong Java type
			// throws before any reference is created.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.telmevan.authenticate.OnAuthCompleteCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing the field means a second Dispose does not delete the same global reference
			// again.
			this.class_ref = System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		IntPtr class_ref;
		
		public unsafe IOnAuthCompleteCallbackInvoker (System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is valid only in the current JNI
			// frame, so it is promoted to a global one and the local one is freed.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}
		
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return typeof (IOnAuthCompleteCallbackInvoker); }
		}

		static Delegate cb_onAuthComplete_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once; the static field keeps that one instance reachable for later
		/// lookups.
		/// </summary>
		static Delegate GetOnAuthComplete_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_onAuthComplete_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onAuthComplete_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<System.IntPtr, System.IntPtr, System.IntPtr, System.IntPtr>) n_OnAuthComplete_Ljava_lang_String_Ljava_lang_String_);
			return cb_onAuthComplete_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_OnAuthComplete_Ljava_lang_String_Ljava_lang_String_ (System.IntPtr jnienv, System.IntPtr native__this, System.IntPtr native_p0, System.IntPtr native_p1)
		{
			// DoNotTransfer because the Java caller still owns these handles.
			global::Com.Telmevan.Authenticate.IOnAuthCompleteCallback __this = global::Java.Lang.Object.GetObject<global::Com.Telmevan.Authenticate.IOnAuthCompleteCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnAuthComplete (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onAuthComplete_Ljava_lang_String_Ljava_lang_String_;
		public unsafe void OnAuthComplete (string p0, string p1)
		{
			// Zero means the method ID has not been looked up yet for this instance.
			if (id_onAuthComplete_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_onAuthComplete_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onAuthComplete", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The two slots hold the arguments in the order the JNI signature gives.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod (Handle, id_onAuthComplete_Ljava_lang_String_Ljava_lang_String_, __args);
			// The Java strings made by NewString are freed once the call returns.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Resolved once, when the type is initialized, and used by Validate.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/telmevan/authenticate/OnAuthCompleteCallback");
	}
}
