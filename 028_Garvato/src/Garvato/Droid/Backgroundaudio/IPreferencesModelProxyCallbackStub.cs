/*
 * Delivers preference-state notifications between processes over Android Binder. The abstract stub
 * unpacks transaction 1 into NotifyStateChanged on a local implementation, and the nested Proxy
 * packs state and action into a parcel for a remote one. AsInterface returns the local object for
 * a binder from the same process and a Proxy otherwise.
 */
using System;
using Android.OS;
using Java.Interop;

namespace Garvato.Droid.Backgroundaudio {

	public abstract class IPreferencesModelProxyCallbackStub : Android.OS.Binder, IPreferencesModelProxyCallback {
		private const string descriptor = "garvato.droid.backgroundaudio.IPreferencesModelProxyCallback";
		internal const int TransactionNotifyStateChanged = 1;
		public abstract void NotifyStateChanged (int state, string action);
		public IPreferencesModelProxyCallbackStub ()
		{
			this.AttachInterface (this, descriptor);
		}
		/// <summary>
		/// A null binder gives null; a binder with a matching local interface is returned as is,
		/// and any other binder gets wrapped.
		/// </summary>
		public static IPreferencesModelProxyCallback AsInterface (Android.OS.IBinder obj)
		{
			if (obj == null) {
				return null;
			}
			Android.OS.IInterface iin = obj.QueryLocalInterface (descriptor);
			if (((iin != null) && (iin is IPreferencesModelProxyCallback))) {
				return ((IPreferencesModelProxyCallback)iin);
			}
			return new IPreferencesModelProxyCallbackStub.Proxy (obj);
		}
		public Android.OS.IBinder AsBinder ()
		{
			return this;
		}
		protected override bool OnTransact (int code, Android.OS.Parcel data, Android.OS.Parcel reply, Android.OS.TransactionFlags flags)
		{
			switch (code) {
			case BinderConsts.InterfaceTransaction:
				reply.WriteString (descriptor);
				return true;
			// Reads state and then action, the order in which the Proxy writes them.
			case TransactionNotifyStateChanged:
				data.EnforceInterface (descriptor);
				int _arg0;
				_arg0 = data.ReadInt ();
				string _arg1;
				_arg1 = data.ReadString ();
				this.NotifyStateChanged (_arg0, _arg1);
				reply.WriteNoException ();
				data.WriteInt (_arg0);
				data.WriteString (_arg1);
				return true;
			}
			return base.OnTransact (code, data, reply, flags);
		}
		public class Proxy : Java.Lang.Object, Garvato.Droid.Backgroundaudio.IPreferencesModelProxyCallback {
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
				return IPreferencesModelProxyCallbackStub.descriptor;
			}
			/// <summary>
			/// Sends the token, state and action with no reply parcel, so nothing from the remote
			/// side is read back here. The data parcel is recycled in finally.
			/// </summary>
			public void NotifyStateChanged (int state, string action)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPreferencesModelProxyCallbackStub.descriptor);
					_data.WriteInt (state);
					_data.WriteString (action);
					remote.Transact (IPreferencesModelProxyCallbackStub.TransactionNotifyStateChanged, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}
		}
	}
}
