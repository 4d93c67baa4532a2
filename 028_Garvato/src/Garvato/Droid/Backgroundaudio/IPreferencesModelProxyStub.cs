/*
 * Exposes like, dislike, reset and a state query on a preferences model living in another process,
 * over Android Binder. The abstract stub turns incoming transactions into calls on a subclass's
 * implementation. The nested Proxy turns the same calls into parcels and reads back the exception
 * status and, for GetState, an int. Registering a callback sends an IPreferencesModelProxyCallback
 * binder across, so state changes can be pushed back to the caller. Both sides must agree on
 * descriptor, codes and argument order.
 */
using System;
using Android.OS;
using Java.Interop;

namespace Garvato.Droid.Backgroundaudio {

	public abstract class IPreferencesModelProxyStub : Android.OS.Binder, IPreferencesModelProxy {
		/// <summary>
		/// Interface token written first by every Proxy call and checked by every handled case
		/// except the descriptor query, so both processes must use exactly this string.
		/// </summary>
		private const string descriptor = "garvato.droid.backgroundaudio.IPreferencesModelProxy";
		/// <summary>
		/// Codes 1 to 6 name each call on the wire, and OnTransact and the Proxy share these
		/// constants. Changing a number changes which method a peer's call reaches.
		/// </summary>
		internal const int TransactionLike = 1;
		internal const int TransactionDislike = 2;
		internal const int TransactionGetState = 3;
		internal const int TransactionReset = 4;
		internal const int TransactionRegisterCallback = 5;
		internal const int TransactionUnregisterCallback = 6;
		public abstract void Like ();
		public abstract void Dislike ();
		public abstract int GetState ();
		public abstract void Reset ();
		public abstract void RegisterCallback (IPreferencesModelProxyCallback callback);
		public abstract void UnregisterCallback ();
		public IPreferencesModelProxyStub ()
		{
			this.AttachInterface (this, descriptor);
		}
		/// <summary>
		/// Null in gives null out. A local implementation attached under the descriptor is returned
		/// directly; any other binder is wrapped in a Proxy.
		/// </summary>
		public static IPreferencesModelProxy AsInterface (Android.OS.IBinder obj)
		{
			if (obj == null) {
				return null;
			}
			Android.OS.IInterface iin = obj.QueryLocalInterface (descriptor);
			if (((iin != null) && (iin is IPreferencesModelProxy))) {
				return ((IPreferencesModelProxy)iin);
			}
			return new IPreferencesModelProxyStub.Proxy (obj);
		}
		public Android.OS.IBinder AsBinder ()
		{
			return this;
		}
		/// <summary>
		/// Each handled case checks the token, calls the implementation and writes the no-exception
		/// marker before any result, which is the order the Proxy reads back.
		/// </summary>
		protected override bool OnTransact (int code, Android.OS.Parcel data, Android.OS.Parcel reply, Android.OS.TransactionFlags flags)
		{
			switch (code) {
			case BinderConsts.InterfaceTransaction:
				reply.WriteString (descriptor);
				return true;
			case TransactionLike:
				data.EnforceInterface (descriptor);
				this.Like ();
				reply.WriteNoException ();
				return true;
			case TransactionDislike:
				data.EnforceInterface (descriptor);
				this.Dislike ();
				reply.WriteNoException ();
				return true;
			case TransactionGetState:
				data.EnforceInterface (descriptor);
				// _result here and _arg0 below are declared without braces and so share the switch
				// block's scope, so a new case must use other names or it will not compile.
				int _result = this.GetState ();
				reply.WriteNoException ();
				reply.WriteInt (_result);
				return true;
			case TransactionReset:
				data.EnforceInterface (descriptor);
				this.Reset ();
				reply.WriteNoException ();
				return true;
			// The callback arrives as a binder. AsInterface gives back the caller's own object
			// within one process, or a Proxy that calls back across processes, and a null binder
			// gives null.
			case TransactionRegisterCallback:
				data.EnforceInterface (descriptor);
				Garvato.Droid.Backgroundaudio.IPreferencesModelProxyCallback _arg0;
				_arg0 = Garvato.Droid.Backgroundaudio.IPreferencesModelProxyCallbackStub.AsInterface (data.ReadStrongBinder ());
				this.RegisterCallback (_arg0);
				reply.WriteNoException ();
				data.WriteStrongBinder ((((_arg0 != null)) ? (_arg0.AsBinder ()) : (null)));
				return true;
			case TransactionUnregisterCallback:
				data.EnforceInterface (descriptor);
				this.UnregisterCallback ();
				reply.WriteNoException ();
				return true;
			}
			return base.OnTransact (code, data, reply, flags);
		}
		public class Proxy : Java.Lang.Object, Garvato.Droid.Backgroundaudio.IPreferencesModelProxy {
			private Android.OS.IBinder remote;
			public Proxy (Android.OS.IBinder remote)
			{
				this.remote = remote;
			}
			public Android.OS.IBinder AsBinder ()
			{
				return remote;
			}
			public string GetInterfaceDescriptor ()
			{
				return IPreferencesModelProxyStub.descriptor;
			}
			public void Like ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPreferencesModelProxyStub.descriptor);
					remote.Transact (IPreferencesModelProxyStub.TransactionLike, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public void Dislike ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPreferencesModelProxyStub.descriptor);
					remote.Transact (IPreferencesModelProxyStub.TransactionDislike, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			/// <summary>
			/// ReadException comes before ReadInt because the stub writes the no-exception marker
			/// before the state value.
			/// </summary>
			public int GetState ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (IPreferencesModelProxyStub.descriptor);
					remote.Transact (IPreferencesModelProxyStub.TransactionGetState, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}
			public void Reset ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPreferencesModelProxyStub.descriptor);
					remote.Transact (IPreferencesModelProxyStub.TransactionReset, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			/// <summary>
			/// Sends the callback's binder, or null when callback is null; the stub rebuilds it
			/// with IPreferencesModelProxyCallbackStub.AsInterface.
			/// </summary>
			public void RegisterCallback (Garvato.Droid.Backgroundaudio.IPreferencesModelProxyCallback callback)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPreferencesModelProxyStub.descriptor);
					_data.WriteStrongBinder ((((callback != null)) ? (callback.AsBinder ()) : (null)));
					remote.Transact (IPreferencesModelProxyStub.TransactionRegisterCallback, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public void UnregisterCallback ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPreferencesModelProxyStub.descriptor);
					remote.Transact (IPreferencesModelProxyStub.TransactionUnregisterCallback, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
		}
	}
}
