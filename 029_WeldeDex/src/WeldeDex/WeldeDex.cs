/*
 * Exposes a Java class, the one named in the Register attribute, to C# through JNI. It reads and
 * writes four Java instance fields by field ID, and calls Java methods either virtually or, for a
 * managed subclass, non-virtually on this Java class. Field, method and class handles are looked
 * up on first use and cached in static fields, all resolved through class_ref. Each overridable
 * member has a Get...Handler that builds a delegate to an n_ callback, so Java calls on a managed
 * subclass reach the C# override. Local JNI references made for arguments are deleted in finally
 * blocks after each call.
 */
using System;
using Android.Runtime;


namespace WeldeDex
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']"
	[global::Android.Runtime.Register ("com/telmevan/similarfunctions/FStore", DoNotGenerateAcw=true)]
	public class FStore : global::Java.Lang.Object {


		/// <summary>
		/// Field IDs for the four Java instance fields. Zero means not yet looked up; each accessor
		/// fills its own ID on first use, so later calls skip GetFieldID.
		/// </summary>
		private static IntPtr filename_jfieldId;
		private static IntPtr filepath_jfieldId;
		private static IntPtr myExternalFile_jfieldId;
		private static IntPtr myInternalFile_jfieldId;
		/// <summary>
		/// Holds the class reference that FindClass fills through class_ref. Every field, method
		/// and constructor lookup in this class depends on it.
		/// </summary>
		internal static IntPtr java_class_handle;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/field[@name='filename']"
		[Register ("filename")]
		public string Filename {
			// Reads the String field and converts it to a managed string. TransferLocalRef lets
			// GetString release the local reference returned by GetObjectField, so repeated reads
			// don't pile up local references.
			get {
				if (filename_jfieldId == IntPtr.Zero)
					filename_jfieldId = JNIEnv.GetFieldID (class_ref, "filename", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, filename_jfieldId), JniHandleOwnership.TransferLocalRef);
			} 
			// The value becomes a new Java string local reference, which is stored into the field.
			// It is deleted in finally even if SetField throws; the field itself keeps the string
			// reachable.
			set {
				if (filename_jfieldId == IntPtr.Zero)
					filename_jfieldId = JNIEnv.GetFieldID (class_ref, "filename", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, filename_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/field[@name='filepath']"
		[Register ("filepath")]
		public string Filepath {
			// Same read pattern as Filename, applied to the filepath field with its own cached ID.
			get {
				if (filepath_jfieldId == IntPtr.Zero)
					filepath_jfieldId = JNIEnv.GetFieldID (class_ref, "filepath", "Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, filepath_jfieldId), JniHandleOwnership.TransferLocalRef);
			} 
			// Same write pattern as Filename: a temporary local reference is created, stored and
			// always released.
			set {
				if (filepath_jfieldId == IntPtr.Zero)
					filepath_jfieldId = JNIEnv.GetFieldID (class_ref, "filepath", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, filepath_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/field[@name='myExternalFile']"
		[Register ("myExternalFile")]
		public Java.IO.File MyExternalFile {
			// Reads the File field and wraps it as a Java.IO.File peer; GetObject takes over the
			// local reference from GetObjectField.
			get {
				if (myExternalFile_jfieldId == IntPtr.Zero)
					myExternalFile_jfieldId = JNIEnv.GetFieldID (class_ref, "myExternalFile", "Ljava/io/File;");
				return Java.Lang.Object.GetObject<Java.IO.File> (JNIEnv.GetObjectField (Handle, myExternalFile_jfieldId), JniHandleOwnership.TransferLocalRef);
			} 
			// ToLocalJniHandle makes a fresh local reference for value, and it is deleted after
			// SetField so repeated sets don't leak local references.
			set {
				if (myExternalFile_jfieldId == IntPtr.Zero)
					myExternalFile_jfieldId = JNIEnv.GetFieldID (class_ref, "myExternalFile", "Ljava/io/File;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, myExternalFile_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/field[@name='myInternalFile']"
		[Register ("myInternalFile")]
		public Java.IO.File MyInternalFile {
			// Same pattern as MyExternalFile, for the myInternalFile field.
			get {
				if (myInternalFile_jfieldId == IntPtr.Zero)
					myInternalFile_jfieldId = JNIEnv.GetFieldID (class_ref, "myInternalFile", "Ljava/io/File;");
				return Java.Lang.Object.GetObject<Java.IO.File> (JNIEnv.GetObjectField (Handle, myInternalFile_jfieldId), JniHandleOwnership.TransferLocalRef);
			} 
			set {
				if (myInternalFile_jfieldId == IntPtr.Zero)
					myInternalFile_jfieldId = JNIEnv.GetFieldID (class_ref, "myInternalFile", "Ljava/io/File;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, myInternalFile_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Evaluated on every access, but FindClass takes java_class_handle by ref and reuses it
		/// once set, so the lookup by name happens only while it is still zero.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/telmevan/similarfunctions/FStore", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this binding maps.
		/// They stay the same in a managed subclass, so comparing GetType() against ThresholdType
		/// tells the methods below whether they run on a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (FStore); }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer decides whether
		/// this wrapper takes over javaReference.
		/// </summary>
		protected FStore (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached ID of the Java constructor taking a Context, filled the first time an exact
		/// FStore is constructed.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/constructor[@name='FStore' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe FStore (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this wrapper was already bound to a Java object, so creating
			// a second one must be skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One JNI argument slot holding the Context, living on the stack only for the
				// constructor call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// For a managed subclass, the instance is created from the subclass's type so its
				// own Java side class is instantiated. The cached constructor ID is not used here
				// because it belongs only to this class.
				if (GetType () != typeof (FStore)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;)V", __args);
					return;
				}

				// Exact FStore: look up the constructor once, then StartCreateInstance gives the
				// handle that SetHandle binds, and FinishCreateInstance runs the constructor on
				// that handle.
				if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
					id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate, built once by the handler below and reused for every later
		/// registration request.
		/// </summary>
		static Delegate cb_getFromExternalStorage;
		#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on FromExternalStorage; Java calls through this delegate
		/// when a managed subclass overrides the getter.
		/// </summary>
		static Delegate GetGetFromExternalStorageHandler ()
		{
			if (cb_getFromExternalStorage == null)
				cb_getFromExternalStorage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFromExternalStorage);
			return cb_getFromExternalStorage;
		}

		/// <summary>
		/// Finds the managed wrapper for the Java this without taking ownership, reads its possibly
		/// overridden FromExternalStorage, and returns the result as a new Java string.
		/// </summary>
		static IntPtr n_GetFromExternalStorage (IntPtr jnienv, IntPtr native__this)
		{
			global::WeldeDex.FStore __this = global::Java.Lang.Object.GetObject<global::WeldeDex.FStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FromExternalStorage);
		}
#pragma warning restore 0169

		static IntPtr id_getFromExternalStorage;
		public virtual unsafe string FromExternalStorage {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/method[@name='getFromExternalStorage' and count(parameter)=0]"
			[Register ("getFromExternalStorage", "()Ljava/lang/String;", "GetGetFromExternalStorageHandler")]
			get {
				// Dispatch rule used by every instance method here. An exact FStore calls
				// virtually. A subclass calls non-virtually on ThresholdClass, because a virtual
				// call would reach the subclass's Java side and loop back into the C# override.
				// That branch looks up the method ID on each call instead of using the cache.
				if (id_getFromExternalStorage == IntPtr.Zero)
					id_getFromExternalStorage = JNIEnv.GetMethodID (class_ref, "getFromExternalStorage", "()Ljava/lang/String;");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getFromExternalStorage), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFromExternalStorage", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for FromInternalStorage, filled lazily by the handler below.
		/// </summary>
		static Delegate cb_getFromInternalStorage;
		#pragma warning disable 0169
		/// <summary>
		/// Returns the callback Java uses to reach an overriding FromInternalStorage in a managed
		/// subclass.
		/// </summary>
		static Delegate GetGetFromInternalStorageHandler ()
		{
			if (cb_getFromInternalStorage == null)
				cb_getFromInternalStorage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFromInternalStorage);
			return cb_getFromInternalStorage;
		}

		/// <summary>
		/// Resolves the managed wrapper, reads FromInternalStorage and hands it back to Java as a
		/// new string.
		/// </summary>
		static IntPtr n_GetFromInternalStorage (IntPtr jnienv, IntPtr native__this)
		{
			global::WeldeDex.FStore __this = global::Java.Lang.Object.GetObject<global::WeldeDex.FStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.FromInternalStorage);
		}
#pragma warning restore 0169

		static IntPtr id_getFromInternalStorage;
		public virtual unsafe string FromInternalStorage {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/method[@name='getFromInternalStorage' and count(parameter)=0]"
			[Register ("getFromInternalStorage", "()Ljava/lang/String;", "GetGetFromInternalStorageHandler")]
			get {
				// Same lookup and dispatch rule as FromExternalStorage, with its own cached method
				// ID.
				if (id_getFromInternalStorage == IntPtr.Zero)
					id_getFromInternalStorage = JNIEnv.GetMethodID (class_ref, "getFromInternalStorage", "()Ljava/lang/String;");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getFromInternalStorage), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFromInternalStorage", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_isExternalStorageAvailable;
		/// <summary>
		/// Static, so there is no subclass dispatch: the cached static method ID is called on the
		/// class directly and the Java boolean comes back as a bool.
		/// </summary>
		public static unsafe bool IsExternalStorageAvailable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/method[@name='isExternalStorageAvailable' and count(parameter)=0]"
			[Register ("isExternalStorageAvailable", "()Z", "GetIsExternalStorageAvailableHandler")]
			get {
				if (id_isExternalStorageAvailable == IntPtr.Zero)
					id_isExternalStorageAvailable = JNIEnv.GetStaticMethodID (class_ref, "isExternalStorageAvailable", "()Z");
				try {
					return JNIEnv.CallStaticBooleanMethod (class_ref, id_isExternalStorageAvailable);
				} finally {
				}
			}
		}

		static IntPtr id_isExternalStorageReadOnly;
		/// <summary>
		/// Same static call pattern as IsExternalStorageAvailable, for isExternalStorageReadOnly.
		/// </summary>
		public static unsafe bool IsExternalStorageReadOnly {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/method[@name='isExternalStorageReadOnly' and count(parameter)=0]"
			[Register ("isExternalStorageReadOnly", "()Z", "GetIsExternalStorageReadOnlyHandler")]
			get {
				if (id_isExternalStorageReadOnly == IntPtr.Zero)
					id_isExternalStorageReadOnly = JNIEnv.GetStaticMethodID (class_ref, "isExternalStorageReadOnly", "()Z");
				try {
					return JNIEnv.CallStaticBooleanMethod (class_ref, id_isExternalStorageReadOnly);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for StorageResponse, created on first request.
		/// </summary>
		static Delegate cb_getStorageResponse;
		#pragma warning disable 0169
		static Delegate GetGetStorageResponseHandler ()
		{
			if (cb_getStorageResponse == null)
				cb_getStorageResponse = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStorageResponse);
			return cb_getStorageResponse;
		}

		/// <summary>
		/// Resolves the managed wrapper and returns its StorageResponse to Java as a new string.
		/// </summary>
		static IntPtr n_GetStorageResponse (IntPtr jnienv, IntPtr native__this)
		{
			global::WeldeDex.FStore __this = global::Java.Lang.Object.GetObject<global::WeldeDex.FStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.StorageResponse);
		}
#pragma warning restore 0169

		static IntPtr id_getStorageResponse;
		public virtual unsafe string StorageResponse {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/method[@name='getStorageResponse' and count(parameter)=0]"
			[Register ("getStorageResponse", "()Ljava/lang/String;", "GetGetStorageResponseHandler")]
			get {
				// Same lookup and virtual or non-virtual dispatch as the other string getters.
				if (id_getStorageResponse == IntPtr.Zero)
					id_getStorageResponse = JNIEnv.GetMethodID (class_ref, "getStorageResponse", "()Ljava/lang/String;");
				try {

					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getStorageResponse), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getStorageResponse", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for FreeMemory; the delegate returns a long, matching the Java signature
		/// ()J.
		/// </summary>
		static Delegate cb_FreeMemory;
		#pragma warning disable 0169
		static Delegate GetFreeMemoryHandler ()
		{
			if (cb_FreeMemory == null)
				cb_FreeMemory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_FreeMemory);
			return cb_FreeMemory;
		}

		/// <summary>
		/// Forwards to the possibly overridden FreeMemory and returns the long unchanged, since a
		/// Java long maps straight to a C# long.
		/// </summary>
		static long n_FreeMemory (IntPtr jnienv, IntPtr native__this)
		{
			global::WeldeDex.FStore __this = global::Java.Lang.Object.GetObject<global::WeldeDex.FStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FreeMemory ();
		}
#pragma warning restore 0169

		static IntPtr id_FreeMemory;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/method[@name='FreeMemory' and count(parameter)=0]"
		[Register ("FreeMemory", "()J", "GetFreeMemoryHandler")]
		public virtual unsafe long FreeMemory ()
		{
			// No local references are created, so the finally block has nothing to release;
			// dispatch follows the same rule as the getters.
			if (id_FreeMemory == IntPtr.Zero)
				id_FreeMemory = JNIEnv.GetMethodID (class_ref, "FreeMemory", "()J");
			try {
				if (GetType () == ThresholdType)
					return JNIEnv.CallLongMethod (Handle, id_FreeMemory);
				else
					return JNIEnv.CallNonvirtualLongMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "FreeMemory", "()J"));
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for SaveToExternalStorage, created once by the handler below.
		/// </summary>
		static Delegate cb_saveToExternalStorage_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetSaveToExternalStorage_Ljava_lang_String_Handler ()
		{
			if (cb_saveToExternalStorage_Ljava_lang_String_ == null)
				cb_saveToExternalStorage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SaveToExternalStorage_Ljava_lang_String_);
			return cb_saveToExternalStorage_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string argument with DoNotTransfer, since that reference belongs to
		/// the Java caller and must not be freed here, then calls the possibly overridden method.
		/// </summary>
		static void n_SaveToExternalStorage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::WeldeDex.FStore __this = global::Java.Lang.Object.GetObject<global::WeldeDex.FStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SaveToExternalStorage (p0);
		}
#pragma warning restore 0169

		static IntPtr id_saveToExternalStorage_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/method[@name='saveToExternalStorage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("saveToExternalStorage", "(Ljava/lang/String;)V", "GetSaveToExternalStorage_Ljava_lang_String_Handler")]
		public virtual unsafe void SaveToExternalStorage (string p0)
		{
			// The argument becomes a local Java string reference passed in one stack slot; it is
			// deleted in finally whether or not the Java call throws.
			if (id_saveToExternalStorage_Ljava_lang_String_ == IntPtr.Zero)
				id_saveToExternalStorage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "saveToExternalStorage", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_saveToExternalStorage_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "saveToExternalStorage", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Callback cache for SaveToInternalStorage.
		/// </summary>
		static Delegate cb_saveToInternalStorage_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetSaveToInternalStorage_Ljava_lang_String_Handler ()
		{
			if (cb_saveToInternalStorage_Ljava_lang_String_ == null)
				cb_saveToInternalStorage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SaveToInternalStorage_Ljava_lang_String_);
			return cb_saveToInternalStorage_Ljava_lang_String_;
		}

		/// <summary>
		/// Same as the external-storage callback: borrow the argument without owning it and forward
		/// it to the managed override.
		/// </summary>
		static void n_SaveToInternalStorage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::WeldeDex.FStore __this = global::Java.Lang.Object.GetObject<global::WeldeDex.FStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SaveToInternalStorage (p0);
		}
#pragma warning restore 0169

		static IntPtr id_saveToInternalStorage_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/method[@name='saveToInternalStorage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("saveToInternalStorage", "(Ljava/lang/String;)V", "GetSaveToInternalStorage_Ljava_lang_String_Handler")]
		public virtual unsafe void SaveToInternalStorage (string p0)
		{
			// Same call and cleanup pattern as SaveToExternalStorage, with its own cached method
			// ID.
			if (id_saveToInternalStorage_Ljava_lang_String_ == IntPtr.Zero)
				id_saveToInternalStorage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "saveToInternalStorage", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_saveToInternalStorage_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "saveToInternalStorage", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Callback cache for SetStorage.
		/// </summary>
		static Delegate cb_setStorage_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetSetStorage_Ljava_lang_String_Handler ()
		{
			if (cb_setStorage_Ljava_lang_String_ == null)
				cb_setStorage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetStorage_Ljava_lang_String_);
			return cb_setStorage_Ljava_lang_String_;
		}

		/// <summary>
		/// Borrows the Java string argument and forwards it to the possibly overridden SetStorage.
		/// </summary>
		static void n_SetStorage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::WeldeDex.FStore __this = global::Java.Lang.Object.GetObject<global::WeldeDex.FStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetStorage (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setStorage_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.telmevan.similarfunctions']/class[@name='FStore']/method[@name='setStorage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setStorage", "(Ljava/lang/String;)V", "GetSetStorage_Ljava_lang_String_Handler")]
		public virtual unsafe void SetStorage (string p0)
		{
			// Same pattern: cache the method ID, pass the string as a local reference, dispatch by
			// type, and release the reference in finally.
			if (id_setStorage_Ljava_lang_String_ == IntPtr.Zero)
				id_setStorage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setStorage", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setStorage_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setStorage", "(Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
