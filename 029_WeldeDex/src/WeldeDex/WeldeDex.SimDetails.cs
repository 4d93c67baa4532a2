/*
 * Wraps a Java class for managed code, so that each instance holds a JNI handle to a Java peer
 * object. Two constructors create that peer, and five string getters and five string setters
 * forward to the Java methods of the same names, caching each JNI method ID in a static field on
 * first use. Each of those members also has a static handler and an n_ callback, named in its
 * Register attribute, so that a call arriving from Java reaches the managed virtual method and any
 * override of it. Managed calls choose a virtual or a nonvirtual JNI call depending on whether the
 * runtime type is exactly SimDetails.
 */
using System;
using Android.Runtime;

namespace WeldeDex {


	/// <summary>
	/// Maps this type to the named Java class; DoNotGenerateAcw stops the build from emitting a
	/// Java callable wrapper, so the Java class must already exist at run time.
	/// </summary>
	[global::Android.Runtime.Register("com/telmevan/similarfunctions/SimDetails", DoNotGenerateAcw=true)]
	public class SimDetails : global::Java.Lang.Object {
		/// <summary>
		/// Cache for the Java class handle, filled by FindClass through the ref argument on the
		/// first read of class_ref and reused afterwards.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return global::Android.Runtime.JNIEnv.FindClass ("com/telmevan/similarfunctions/SimDetails", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class whose own implementations are called nonvirtually when the instance is a
		/// managed subclass; see the branches in the accessors.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every accessor: equality means the object is a plain
		/// SimDetails and a normal virtual JNI call is used.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (SimDetails); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer says whether this wrapper
		/// takes ownership of the JNI reference it is given.
		/// </summary>
		protected SimDetails (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached JNI method ID of the Java no-argument constructor, looked up once and shared by
		/// all instances.
		/// </summary>
		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public SimDetails () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given IntPtr.Zero, so a nonzero Handle here means a Java
			// peer was already attached and nothing more must be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a managed subclass the peer must be an instance of the subclass's own Java
				// type, so creation goes by the managed type and signature instead of class_ref
				// and the cached ID.
				if (GetType () != typeof (SimDetails)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Lazy lookup: the first call on this path pays for GetMethodID, and later calls
				// reuse the static.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Cached method ID of the Java constructor taking four strings, in the order p0 to p3.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe SimDetails (string p0, string p1, string p2, string p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Each managed string becomes a JNI local reference; all four are released in the
			// finally block whether creation succeeds or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				// Four JNI argument slots on the stack, in the same order as the constructor
				// signature; a mismatch in count or order would pass the wrong strings to Java.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (native_p3);
				// Same subclass split as the no-argument constructor, with the four arguments
				// passed on both paths.
				if (GetType () != typeof (SimDetails)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args);
					return;
				}

				if (id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			} finally {
				// The Java side already received the strings during the constructor call, so the
				// local references can be dropped here to keep the JNI local table from filling.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		/// <summary>
		/// Cached delegate for n_Get_Msisdn, built once by GetGet_MsisdnHandler.
		/// </summary>
		static Delegate cb_get_Msisdn;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on Get_Msisdn; the runtime calls it to obtain the native
		/// entry point for that Java method.
		/// </summary>
		static Delegate GetGet_MsisdnHandler ()
		{
			if (cb_get_Msisdn == null)
				cb_get_Msisdn = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Get_Msisdn);
			return cb_get_Msisdn;
		}

		/// <summary>
		/// Entry point when Java invokes get_Msisdn: it finds the managed wrapper for the Java
		/// object and calls the virtual Get_Msisdn, so a managed override runs.
		/// </summary>
		static IntPtr n_Get_Msisdn (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the incoming object reference belongs to the JNI caller, not
			// to the wrapper.
			global::WeldeDex.SimDetails __this = global::Java.Lang.Object.GetObject<global::WeldeDex.SimDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is turned into a new Java string, which becomes the return value
			// of the Java call.
			return JNIEnv.NewString (__this.Get_Msisdn ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID used only on the virtual-call path below.
		/// </summary>
		static IntPtr id_get_Msisdn;
		[global::Android.Runtime.Register ("get_Msisdn", "()Ljava/lang/String;", "GetGet_MsisdnHandler")]
		public virtual unsafe string Get_Msisdn ()
		{
			// Looked up against class_ref, not ThresholdClass, so the cached ID always names the
			// method on the bound Java class.
			if (id_get_Msisdn == IntPtr.Zero)
				id_get_Msisdn = JNIEnv.GetMethodID (class_ref, "get_Msisdn", "()Ljava/lang/String;");
			try {

				// A plain SimDetails makes an ordinary virtual call; a managed subclass instead
				// calls the bound Java implementation nonvirtually, because a virtual call could
				// re-enter the managed override through n_Get_Msisdn and recurse. TransferLocalRef
				// lets GetString release the returned local reference after converting it.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_get_Msisdn), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "get_Msisdn", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the SimID callback, following the same pattern as the Msisdn members
		/// above.
		/// </summary>
		static Delegate cb_get_SimID;
#pragma warning disable 0169
		static Delegate GetGet_SimIDHandler ()
		{
			if (cb_get_SimID == null)
				cb_get_SimID = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Get_SimID);
			return cb_get_SimID;
		}

		static IntPtr n_Get_SimID (IntPtr jnienv, IntPtr native__this)
		{
			global::WeldeDex.SimDetails __this = global::Java.Lang.Object.GetObject<global::WeldeDex.SimDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Get_SimID ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter for get_SimID, with the same lookup, branching and reference handling as
		/// Get_Msisdn.
		/// </summary>
		static IntPtr id_get_SimID;
		[global::Android.Runtime.Register ("get_SimID", "()Ljava/lang/String;", "GetGet_SimIDHandler")]
		public virtual unsafe string Get_SimID ()
		{
			if (id_get_SimID == IntPtr.Zero)
				id_get_SimID = JNIEnv.GetMethodID (class_ref, "get_SimID", "()Ljava/lang/String;");
			try {

				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_get_SimID), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "get_SimID", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the get_empty callback.
		/// </summary>
		static Delegate cb_get_empty;
#pragma warning disable 0169
		static Delegate GetGet_emptyHandler ()
		{
			if (cb_get_empty == null)
				cb_get_empty = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Get_empty);
			return cb_get_empty;
		}

		static IntPtr n_Get_empty (IntPtr jnienv, IntPtr native__this)
		{
			global::WeldeDex.SimDetails __this = global::Java.Lang.Object.GetObject<global::WeldeDex.SimDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Get_empty ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter for get_empty; apart from the Java method name it matches Get_Msisdn.
		/// </summary>
		static IntPtr id_get_empty;
		[global::Android.Runtime.Register ("get_empty", "()Ljava/lang/String;", "GetGet_emptyHandler")]
		public virtual unsafe string Get_empty ()
		{
			if (id_get_empty == IntPtr.Zero)
				id_get_empty = JNIEnv.GetMethodID (class_ref, "get_empty", "()Ljava/lang/String;");
			try {

				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_get_empty), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "get_empty", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the get_isalias callback.
		/// </summary>
		static Delegate cb_get_isalias;
#pragma warning disable 0169
		static Delegate GetGet_isaliasHandler ()
		{
			if (cb_get_isalias == null)
				cb_get_isalias = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Get_isalias);
			return cb_get_isalias;
		}

		static IntPtr n_Get_isalias (IntPtr jnienv, IntPtr native__this)
		{
			global::WeldeDex.SimDetails __this = global::Java.Lang.Object.GetObject<global::WeldeDex.SimDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Get_isalias ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter for get_isalias, same pattern as the other getters.
		/// </summary>
		static IntPtr id_get_isalias;
		[global::Android.Runtime.Register ("get_isalias", "()Ljava/lang/String;", "GetGet_isaliasHandler")]
		public virtual unsafe string Get_isalias ()
		{
			if (id_get_isalias == IntPtr.Zero)
				id_get_isalias = JNIEnv.GetMethodID (class_ref, "get_isalias", "()Ljava/lang/String;");
			try {

				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_get_isalias), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "get_isalias", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the get_maf callback.
		/// </summary>
		static Delegate cb_get_maf;
#pragma warning disable 0169
		static Delegate GetGet_mafHandler ()
		{
			if (cb_get_maf == null)
				cb_get_maf = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Get_maf);
			return cb_get_maf;
		}

		static IntPtr n_Get_maf (IntPtr jnienv, IntPtr native__this)
		{
			global::WeldeDex.SimDetails __this = global::Java.Lang.Object.GetObject<global::WeldeDex.SimDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Get_maf ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter for get_maf, the last of the five getters, same pattern.
		/// </summary>
		static IntPtr id_get_maf;
		[global::Android.Runtime.Register ("get_maf", "()Ljava/lang/String;", "GetGet_mafHandler")]
		public virtual unsafe string Get_maf ()
		{
			if (id_get_maf == IntPtr.Zero)
				id_get_maf = JNIEnv.GetMethodID (class_ref, "get_maf", "()Ljava/lang/String;");
			try {

				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_get_maf), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "get_maf", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Setters use an Action delegate because the Java method returns void.
		/// </summary>
		static Delegate cb_set_Msisdn_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSet_Msisdn_Ljava_lang_String_Handler ()
		{
			if (cb_set_Msisdn_Ljava_lang_String_ == null)
				cb_set_Msisdn_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Set_Msisdn_Ljava_lang_String_);
			return cb_set_Msisdn_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point when Java calls set_Msisdn; it converts the argument and forwards it to the
		/// virtual managed setter.
		/// </summary>
		static void n_Set_Msisdn_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::WeldeDex.SimDetails __this = global::Java.Lang.Object.GetObject<global::WeldeDex.SimDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer because the argument reference is owned by the Java caller and must
			// not be released here.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Set_Msisdn (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for set_Msisdn with one string argument.
		/// </summary>
		static IntPtr id_set_Msisdn_Ljava_lang_String_;
		[global::Android.Runtime.Register ("set_Msisdn", "(Ljava/lang/String;)V", "GetSet_Msisdn_Ljava_lang_String_Handler")]
		public virtual unsafe void Set_Msisdn (string p0)
		{
			if (id_set_Msisdn_Ljava_lang_String_ == IntPtr.Zero)
				id_set_Msisdn_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "set_Msisdn", "(Ljava/lang/String;)V");
			// The argument becomes a local reference that lives until the finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);

				// Same virtual or nonvirtual split as the getters; the nonvirtual branch looks up
				// the method ID on every call because it is not cached.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_set_Msisdn_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set_Msisdn", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Released after the call so that repeated setter calls do not accumulate local
				// references.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the set_SimID callback, same pattern as set_Msisdn.
		/// </summary>
		static Delegate cb_set_SimID_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSet_SimID_Ljava_lang_String_Handler ()
		{
			if (cb_set_SimID_Ljava_lang_String_ == null)
				cb_set_SimID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Set_SimID_Ljava_lang_String_);
			return cb_set_SimID_Ljava_lang_String_;
		}

		static void n_Set_SimID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::WeldeDex.SimDetails __this = global::Java.Lang.Object.GetObject<global::WeldeDex.SimDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Set_SimID (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter for set_SimID, same argument handling and branching as Set_Msisdn.
		/// </summary>
		static IntPtr id_set_SimID_Ljava_lang_String_;
		[global::Android.Runtime.Register ("set_SimID", "(Ljava/lang/String;)V", "GetSet_SimID_Ljava_lang_String_Handler")]
		public virtual unsafe void Set_SimID (string p0)
		{
			if (id_set_SimID_Ljava_lang_String_ == IntPtr.Zero)
				id_set_SimID_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "set_SimID", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_set_SimID_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set_SimID", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Unlike the other setters this handler is built as a Func, because the Java signature of
		/// set_empty returns a string.
		/// </summary>
		static Delegate cb_set_empty_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSet_empty_Ljava_lang_String_Handler ()
		{
			if (cb_set_empty_Ljava_lang_String_ == null)
				cb_set_empty_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Set_empty_Ljava_lang_String_);
			return cb_set_empty_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point for set_empty: it passes the converted argument to the managed method and
		/// returns its string result to Java.
		/// </summary>
		static IntPtr n_Set_empty_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::WeldeDex.SimDetails __this = global::Java.Lang.Object.GetObject<global::WeldeDex.SimDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The returned managed string is wrapped as a new Java string for the caller.
			return JNIEnv.NewString (__this.Set_empty (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for set_empty, whose JNI signature takes one string and returns one string.
		/// </summary>
		static IntPtr id_set_empty_Ljava_lang_String_;
		[global::Android.Runtime.Register ("set_empty", "(Ljava/lang/String;)Ljava/lang/String;", "GetSet_empty_Ljava_lang_String_Handler")]
		public virtual unsafe string Set_empty (string p0)
		{
			if (id_set_empty_Ljava_lang_String_ == IntPtr.Zero)
				id_set_empty_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "set_empty", "(Ljava/lang/String;)Ljava/lang/String;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);

				// Takes the object-returning call path, with TransferLocalRef releasing the result
				// reference once it has been converted.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_set_empty_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set_empty", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the argument reference is deleted here; the result reference was already
				// consumed by GetString.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the set_isalias callback.
		/// </summary>
		static Delegate cb_set_isalias_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSet_isalias_Ljava_lang_String_Handler ()
		{
			if (cb_set_isalias_Ljava_lang_String_ == null)
				cb_set_isalias_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Set_isalias_Ljava_lang_String_);
			return cb_set_isalias_Ljava_lang_String_;
		}

		static void n_Set_isalias_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::WeldeDex.SimDetails __this = global::Java.Lang.Object.GetObject<global::WeldeDex.SimDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Set_isalias (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter for set_isalias, same pattern as Set_Msisdn.
		/// </summary>
		static IntPtr id_set_isalias_Ljava_lang_String_;
		[global::Android.Runtime.Register ("set_isalias", "(Ljava/lang/String;)V", "GetSet_isalias_Ljava_lang_String_Handler")]
		public virtual unsafe void Set_isalias (string p0)
		{
			if (id_set_isalias_Ljava_lang_String_ == IntPtr.Zero)
				id_set_isalias_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "set_isalias", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_set_isalias_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set_isalias", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for the set_maf callback.
		/// </summary>
		static Delegate cb_set_maf_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSet_maf_Ljava_lang_String_Handler ()
		{
			if (cb_set_maf_Ljava_lang_String_ == null)
				cb_set_maf_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Set_maf_Ljava_lang_String_);
			return cb_set_maf_Ljava_lang_String_;
		}

		static void n_Set_maf_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::WeldeDex.SimDetails __this = global::Java.Lang.Object.GetObject<global::WeldeDex.SimDetails> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Set_maf (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter for set_maf, the last bound method, same pattern as Set_Msisdn.
		/// </summary>
		static IntPtr id_set_maf_Ljava_lang_String_;
		[global::Android.Runtime.Register ("set_maf", "(Ljava/lang/String;)V", "GetSet_maf_Ljava_lang_String_Handler")]
		public virtual unsafe void Set_maf (string p0)
		{
			if (id_set_maf_Ljava_lang_String_ == IntPtr.Zero)
				id_set_maf_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "set_maf", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);

				// Virtual call for a plain SimDetails, otherwise a nonvirtual call on
				// ThresholdClass so that a managed override is not re-entered.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_set_maf_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set_maf", "(Ljava/lang/String;)V"), __args);
			} finally {
				// Releases the argument string even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
