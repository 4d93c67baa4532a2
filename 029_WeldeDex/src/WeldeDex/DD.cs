using System;

using System.Text;
using Android;
using Android.Runtime;
using Android.Content;
using Android.App;
using Android.Telephony;
using Android.Net.Wifi;
using Android.Net;
using Android.Database;
using Android.Provider;

namespace WeldeDex
{
	/// <summary>
	/// Binds the managed type to an existing Java class. DoNotGenerateAcw stops a Java callable
	/// wrapper being generated, so the Java class must already be in the app.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/telmevan/similarfunctions/DD", DoNotGenerateAcw=true)]
	public class DD : global::Java.Lang.Object
	{
		/// <summary>
		/// Static field ID for the Java field "c". It is resolved on first use of either accessor
		/// and reused after that.
		/// </summary>
		static IntPtr c_jfieldId;

		/// <summary>
		/// Global class reference cached by JNIEnv.FindClass. It stays zero until class_ref is
		/// first read.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Every JNI lookup in this type goes through this property, so the class is resolved once
		/// and shared by all field and method IDs.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/telmevan/similarfunctions/DD", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType decide between virtual and non-virtual dispatch. A
		/// managed subclass must not change them, or its calls would loop back into its own
		/// overrides.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DD); }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java instance that already exists. transfer decides
		/// whether the wrapper takes ownership of javaReference.
		/// </summary>
		protected DD (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='DD']/constructor[@name='DD' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe DD (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the runtime is building this object from the Java side, so a
			// second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// A managed subclass has its own Java wrapper class, so the instance is created by
				// the subclass type rather than by this class's constructor ID.
				if (GetType () != typeof (DD)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;)V", __args);
					return;
				}

				// The constructor method ID is looked up once and cached. Later constructions skip
				// the JNI lookup.
				if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
					id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
				// StartCreateInstance allocates the Java object and FinishCreateInstance runs its
				// constructor. SetHandle must happen between the two so that Handle is valid when
				// the constructor runs.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, __args),
						JniHandleOwnership.TransferLocalRef);

				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Static Java field "c", typed as an Android Context. Reads and writes go straight to the
		/// Java static field, so every user of the class sees the same value.
		/// </summary>
		[global::Android.Runtime.Register ("c")]
		public static global::Android.Content.Context C {
			get {
				if (c_jfieldId == IntPtr.Zero)
					c_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "c", "Landroid/content/Context;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, c_jfieldId);
				// The local reference returned by GetStaticObjectField is handed to the wrapper,
				// which releases it. A null field yields null.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (c_jfieldId == IntPtr.Zero)
					c_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "c", "Landroid/content/Context;");

				// The local handle exists only for the SetStaticField call and is deleted in
				// finally even if the set throws. The Java field keeps its own reference.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetStaticField (class_ref, c_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed callback. It is created lazily and kept in a
		/// static field so the collector does not free it while Java still holds it.
		/// </summary>
		static Delegate cb_getTelmevanOpName;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of TelmevanOpName. The runtime calls it when a Java
		/// subclass overrides getTelmevanOpName.
		/// </summary>
		static Delegate GetGetTelmevanOpNameHandler ()
		{
			if (cb_getTelmevanOpName == null)
				cb_getTelmevanOpName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTelmevanOpName);
			return cb_getTelmevanOpName;
		}

		/// <summary>
		/// Called from Java. It wraps the Java "this" without taking ownership and returns a new
		/// Java string built from the managed property.
		/// </summary>
		static IntPtr n_GetTelmevanOpName (IntPtr jnienv, IntPtr native__this)
		{
			DD __this = global::Java.Lang.Object.GetObject<DD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TelmevanOpName);
		}
#pragma warning restore 0169

		static IntPtr id_getTelmevanOpName;
		public virtual unsafe string TelmevanOpName {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='DD']/method[@name='getTelmevanOpName' and count(parameter)=0]"
			[Register ("getTelmevanOpName", "()Ljava/lang/String;", "GetGetTelmevanOpNameHandler")]
			get {
				if (id_getTelmevanOpName == IntPtr.Zero)
					id_getTelmevanOpName = JNIEnv.GetMethodID (class_ref, "getTelmevanOpName", "()Ljava/lang/String;");

				try {
					// For an exact DD a normal virtual call is made. For a managed subclass a
					// non-virtual call to DD's Java implementation is made, so an override that
					// calls base cannot recurse.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getTelmevanOpName), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTelmevanOpName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for getMCC_MNC. It follows the same caching and lifetime rules as the
		/// TelmevanOpName callback.
		/// </summary>
		static Delegate cb_getMCC_MNC;
#pragma warning disable 0169
		static Delegate GetGetMCC_MNCHandler ()
		{
			if (cb_getMCC_MNC == null)
				cb_getMCC_MNC = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMCC_MNC);
			return cb_getMCC_MNC;
		}

		static IntPtr n_GetMCC_MNC (IntPtr jnienv, IntPtr native__this)
		{
			DD __this = global::Java.Lang.Object.GetObject<DD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.MCC_MNC);
		}
#pragma warning restore 0169

		static IntPtr id_getMCC_MNC;
		/// <summary>
		/// Returns whatever string the Java getMCC_MNC yields. A Java null becomes a null string
		/// here.
		/// </summary>
		public virtual unsafe string MCC_MNC {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='DD']/method[@name='getMCC_MNC' and count(parameter)=0]"
			[Register ("getMCC_MNC", "()Ljava/lang/String;", "GetGetMCC_MNCHandler")]
			get {
				if (id_getMCC_MNC == IntPtr.Zero)
					id_getMCC_MNC = JNIEnv.GetMethodID (class_ref, "getMCC_MNC", "()Ljava/lang/String;");

				try {
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getMCC_MNC), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMCC_MNC", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for getNOpcode, cached the same way as the other getters.
		/// </summary>
		static Delegate cb_getNOpcode;
#pragma warning disable 0169
		static Delegate GetGetNOpcodeHandler ()
		{
			if (cb_getNOpcode == null)
				cb_getNOpcode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNOpcode);
			return cb_getNOpcode;
		}

		static IntPtr n_GetNOpcode (IntPtr jnienv, IntPtr native__this)
		{
			DD __this = global::Java.Lang.Object.GetObject<DD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.NOpcode);
		}
#pragma warning restore 0169

		static IntPtr id_getNOpcode;
		public virtual unsafe string NOpcode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='DD']/method[@name='getNOpcode' and count(parameter)=0]"
			[Register ("getNOpcode", "()Ljava/lang/String;", "GetGetNOpcodeHandler")]
			get {
				if (id_getNOpcode == IntPtr.Zero)
					id_getNOpcode = JNIEnv.GetMethodID (class_ref, "getNOpcode", "()Ljava/lang/String;");

				try {
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getNOpcode), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getNOpcode", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for getOpname, cached the same way as the other getters.
		/// </summary>
		static Delegate cb_getOpname;
#pragma warning disable 0169
		static Delegate GetGetOpnameHandler ()
		{
			if (cb_getOpname == null)
				cb_getOpname = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOpname);
			return cb_getOpname;
		}

		static IntPtr n_GetOpname (IntPtr jnienv, IntPtr native__this)
		{
			DD __this = global::Java.Lang.Object.GetObject<DD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Opname);
		}
#pragma warning restore 0169

		static IntPtr id_getOpname;
		public virtual unsafe string Opname {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='DD']/method[@name='getOpname' and count(parameter)=0]"
			[Register ("getOpname", "()Ljava/lang/String;", "GetGetOpnameHandler")]
			get {
				if (id_getOpname == IntPtr.Zero)
					id_getOpname = JNIEnv.GetMethodID (class_ref, "getOpname", "()Ljava/lang/String;");

				try {
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getOpname), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOpname", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback delegate for getSimId, cached the same way as the other getters.
		/// </summary>
		static Delegate cb_getSimId;
#pragma warning disable 0169
		static Delegate GetGetSimIdHandler ()
		{
			if (cb_getSimId == null)
				cb_getSimId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSimId);
			return cb_getSimId;
		}

		static IntPtr n_GetSimId (IntPtr jnienv, IntPtr native__this)
		{
			DD __this = global::Java.Lang.Object.GetObject<DD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.SimId);
		}
#pragma warning restore 0169

		static IntPtr id_getSimId;
		public virtual unsafe string SimId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='DD']/method[@name='getSimId' and count(parameter)=0]"
			[Register ("getSimId", "()Ljava/lang/String;", "GetGetSimIdHandler")]
			get {
				if (id_getSimId == IntPtr.Zero)
					id_getSimId = JNIEnv.GetMethodID (class_ref, "getSimId", "()Ljava/lang/String;");

				try {
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSimId), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSimId", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// This callback takes an extra Context argument, so its delegate type has three IntPtr
		/// inputs instead of two.
		/// </summary>
		static Delegate cb_getIMEI_Landroid_content_Context_;
#pragma warning disable 0169
		static Delegate GetGetIMEI_Landroid_content_Context_Handler ()
		{
			if (cb_getIMEI_Landroid_content_Context_ == null)
				cb_getIMEI_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetIMEI_Landroid_content_Context_);
			return cb_getIMEI_Landroid_content_Context_;
		}

		static IntPtr n_GetIMEI_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DD __this = global::Java.Lang.Object.GetObject<DD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Context argument is wrapped without taking ownership, because the Java caller
			// still owns that local reference.
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetIMEI (p0));
		}
#pragma warning restore 0169

		static IntPtr id_getIMEI_Landroid_content_Context_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='DD']/method[@name='getIMEI' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getIMEI", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetIMEI_Landroid_content_Context_Handler")]
		public virtual unsafe string GetIMEI (global::Android.Content.Context p0)
		{
			if (id_getIMEI_Landroid_content_Context_ == IntPtr.Zero)
				id_getIMEI_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "getIMEI", "(Landroid/content/Context;)Ljava/lang/String;");

			try {
				// Space for exactly one JNI argument, matching the single Context parameter in the
				// signature. It is stack memory and must not outlive this call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				string __result;
				// The dispatch choice is the same as in the other getters. The args array is
				// passed on both paths so the argument reaches Java either way.
				if (GetType () == ThresholdType)
					__result = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getIMEI_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__result = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getIMEI", "(Landroid/content/Context;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
				return __result;
			} finally {
			}
		}

		/// <summary>
		/// Callback delegate for getdeviceName, cached the same way as the other getters.
		/// </summary>
		static Delegate cb_getdeviceName;
#pragma warning disable 0169
		static Delegate GetGetdeviceNameHandler ()
		{
			if (cb_getdeviceName == null)
				cb_getdeviceName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetdeviceName);
			return cb_getdeviceName;
		}

		static IntPtr n_GetdeviceName (IntPtr jnienv, IntPtr native__this)
		{
			DD __this = global::Java.Lang.Object.GetObject<DD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetdeviceName ());
		}
#pragma warning restore 0169

		static IntPtr id_getdeviceName;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='DD']/method[@name='getdeviceName' and count(parameter)=0]"
		[Register ("getdeviceName", "()Ljava/lang/String;", "GetGetdeviceNameHandler")]
		public virtual unsafe string GetdeviceName ()
		{
			if (id_getdeviceName == IntPtr.Zero)
				id_getdeviceName = JNIEnv.GetMethodID (class_ref, "getdeviceName", "()Ljava/lang/String;");

			try {
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getdeviceName), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getdeviceName", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Callback delegate for getnetworkop, cached the same way as the other getters.
		/// </summary>
		static Delegate cb_getnetworkop;
#pragma warning disable 0169
		static Delegate GetGetnetworkopHandler ()
		{
			if (cb_getnetworkop == null)
				cb_getnetworkop = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Getnetworkop);
			return cb_getnetworkop;
		}

		static IntPtr n_Getnetworkop (IntPtr jnienv, IntPtr native__this)
		{
			DD __this = global::Java.Lang.Object.GetObject<DD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Getnetworkop ());
		}
#pragma warning restore 0169

		static IntPtr id_getnetworkop;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='DD']/method[@name='getnetworkop' and count(parameter)=0]"
		[Register ("getnetworkop", "()Ljava/lang/String;", "GetGetnetworkopHandler")]
		public virtual unsafe string Getnetworkop ()
		{
			if (id_getnetworkop == IntPtr.Zero)
				id_getnetworkop = JNIEnv.GetMethodID (class_ref, "getnetworkop", "()Ljava/lang/String;");

			try {
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getnetworkop), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getnetworkop", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
