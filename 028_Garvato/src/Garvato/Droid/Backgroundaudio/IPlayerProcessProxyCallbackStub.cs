/*
 * Carries player notifications from one process to another over Android Binder. The abstract stub
 * receives transactions and dispatches them to the abstract Notify methods that a subclass
 * implements. The nested Proxy turns the same calls into parcels and sends them to a remote
 * binder. AsInterface picks between the two: a binder from the same process comes back as the
 * object itself, and any other binder is wrapped in a Proxy. Each call is identified by a
 * transaction code and the descriptor token, and the Proxy writes arguments in the order
 * OnTransact reads them, so both sides must change together.
 */
using System;
using Android.OS;
using Java.Interop;

namespace Garvato.Droid.Backgroundaudio {

	
	public abstract class IPlayerProcessProxyCallbackStub : Android.OS.Binder, IPlayerProcessProxyCallback {
		/// <summary>
		/// Interface token. Every Proxy call writes it first, and every handled code except the
		/// descriptor query checks it with EnforceInterface. It must therefore equal the string the
		/// other process uses, or each of its calls fails that check.
		/// </summary>
		private const string descriptor = "garvato.droid.backgroundaudio.IPlayerProcessProxyCallback";
		/// <summary>
		/// Codes 1 to 7 name each Notify call on the wire. The Proxy sends these constants and
		/// OnTransact switches on them, so renumbering one changes which method a call from a peer
		/// built with the old numbers reaches.
		/// </summary>
		internal const int TransactionNotifyPlayerStateChanged = 1;
		internal const int TransactionNotifyNextTrackArtworkChanged = 2;
		internal const int TransactionNotifySwappedToOfflineMix = 3;
		internal const int TransactionNotifyPlayerDetailsChanged = 4;
		internal const int TransactionNotifyPlayerPlayable = 5;
		internal const int TransactionNotifyError = 6;
		internal const int TransactionNotifyBpmChanged = 7;
		public abstract void NotifyPlayerStateChanged (int state);
		public abstract void NotifyNextTrackArtworkChanged (string json);
		public abstract void NotifySwappedToOfflineMix ();
		public abstract void NotifyPlayerDetailsChanged (string json);
		public abstract void NotifyPlayerPlayable (string json);
		public abstract void NotifyError (int errorType, string errorCode, bool isFatal);
		public abstract void NotifyBpmChanged (int bpm);
		/// <summary>
		/// Attaching itself under the descriptor makes QueryLocalInterface return this object,
		/// which is how AsInterface recognises a binder from the same process.
		/// </summary>
		public IPlayerProcessProxyCallbackStub ()
		{
			this.AttachInterface (this, descriptor);
		}
		/// <summary>
		/// Returns null for a null binder. It returns the binder's own implementation when one is
		/// attached under the descriptor, and otherwise a new Proxy that forwards every call
		/// through the binder.
		/// </summary>
		public static IPlayerProcessProxyCallback AsInterface (Android.OS.IBinder obj)
		{
			if (obj == null) {
				return null;
			}
			Android.OS.IInterface iin = obj.QueryLocalInterface (descriptor);
			if (((iin != null) && (iin is IPlayerProcessProxyCallback))) {
				return ((IPlayerProcessProxyCallback)iin);
			}
			return new IPlayerProcessProxyCallbackStub.Proxy (obj);
		}
		public Android.OS.IBinder AsBinder ()
		{
			return this;
		}
		/// <summary>
		/// Unpacks an incoming transaction and calls the matching abstract method on this process's
		/// implementation. Codes not listed here go to the base Binder handler.
		/// </summary>
		protected override bool OnTransact (int code, Android.OS.Parcel data, Android.OS.Parcel reply, Android.OS.TransactionFlags flags)
		{
			switch (code) {
			// Answers the standard descriptor query by writing the token, without checking an
			// interface token first.
			case BinderConsts.InterfaceTransaction:
				reply.WriteString (descriptor);
				return true;
			case TransactionNotifyPlayerStateChanged: {
				data.EnforceInterface (descriptor);
				int _arg0;
				_arg0 = data.ReadInt ();
				this.NotifyPlayerStateChanged (_arg0);
				reply.WriteNoException ();
				data.WriteInt (_arg0);
				return true;
			}
			case TransactionNotifyNextTrackArtworkChanged: {
				data.EnforceInterface (descriptor);
				string _arg0;
				_arg0 = data.ReadString ();
				this.NotifyNextTrackArtworkChanged (_arg0);
				reply.WriteNoException ();
				data.WriteString (_arg0);
				return true;
			}
			case TransactionNotifySwappedToOfflineMix:
				data.EnforceInterface (descriptor);
				this.NotifySwappedToOfflineMix ();
				reply.WriteNoException ();
				return true;
			case TransactionNotifyPlayerDetailsChanged: {
				data.EnforceInterface (descriptor);
				string _arg0;
				_arg0 = data.ReadString ();
				this.NotifyPlayerDetailsChanged (_arg0);
				reply.WriteNoException ();
				data.WriteString (_arg0);
				return true;
			}
			case TransactionNotifyPlayerPlayable: {
				data.EnforceInterface (descriptor);
				string _arg0;
				_arg0 = data.ReadString ();
				this.NotifyPlayerPlayable (_arg0);
				reply.WriteNoException ();
				data.WriteString (_arg0);
				return true;
			}
			case TransactionNotifyError: {
				data.EnforceInterface (descriptor);
				int _arg0;
				_arg0 = data.ReadInt ();
				string _arg1;
				_arg1 = data.ReadString ();
				bool _arg2;
				// Booleans travel as ints. The Proxy writes 1 or 0, and any non-zero value read
				// here counts as true, so a value of 2 would also give isFatal true.
				_arg2 = (0 != data.ReadInt ());
				this.NotifyError (_arg0, _arg1, _arg2);
				reply.WriteNoException ();
				data.WriteInt (_arg0);
				data.WriteString (_arg1);
				data.WriteInt ((_arg2 ? (1) : (0)));
				return true;
			}
			case TransactionNotifyBpmChanged: {
				data.EnforceInterface (descriptor);
				int _arg0;
				_arg0 = data.ReadInt ();
				this.NotifyBpmChanged (_arg0);
				reply.WriteNoException ();
				data.WriteInt (_arg0);
				return true;
			}
			}
			return base.OnTransact (code, data, reply, flags);
		}
		public class Proxy : Java.Lang.Object, Garvato.Droid.Backgroundaudio.IPlayerProcessProxyCallback {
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
				return IPlayerProcessProxyCallbackStub.descriptor;
			}
			/// <summary>
			/// Each Proxy call takes a pooled parcel and writes the token, then the arguments in
			/// the order OnTransact reads them. It recycles the parcel in finally, so the parcel is
			/// returned even when Transact throws.
			/// </summary>
			public void NotifyPlayerStateChanged (int state)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyCallbackStub.descriptor);
					_data.WriteInt (state);
					// No reply parcel is passed, so nothing is read back from the remote side, and
					// an exception raised there is not rethrown to this caller.
					remote.Transact (IPlayerProcessProxyCallbackStub.TransactionNotifyPlayerStateChanged, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}
			public void NotifyNextTrackArtworkChanged (string json)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyCallbackStub.descriptor);
					_data.WriteString (json);
					remote.Transact (IPlayerProcessProxyCallbackStub.TransactionNotifyNextTrackArtworkChanged, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}
			public void NotifySwappedToOfflineMix ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyCallbackStub.descriptor);
					remote.Transact (IPlayerProcessProxyCallbackStub.TransactionNotifySwappedToOfflineMix, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}
			public void NotifyPlayerDetailsChanged (string json)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyCallbackStub.descriptor);
					_data.WriteString (json);
					remote.Transact (IPlayerProcessProxyCallbackStub.TransactionNotifyPlayerDetailsChanged, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}
			public void NotifyPlayerPlayable (string json)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyCallbackStub.descriptor);
					_data.WriteString (json);
					remote.Transact (IPlayerProcessProxyCallbackStub.TransactionNotifyPlayerPlayable, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}
			/// <summary>
			/// Writes errorType, then errorCode, then isFatal as 1 or 0, matching the three reads
			/// in the TransactionNotifyError case.
			/// </summary>
			public void NotifyError (int errorType, string errorCode, bool isFatal)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyCallbackStub.descriptor);
					_data.WriteInt (errorType);
					_data.WriteString (errorCode);
					_data.WriteInt ((isFatal ? (1) : (0)));
					remote.Transact (IPlayerProcessProxyCallbackStub.TransactionNotifyError, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}
			public void NotifyBpmChanged (int bpm)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyCallbackStub.descriptor);
					_data.WriteInt (bpm);
					remote.Transact (IPlayerProcessProxyCallbackStub.TransactionNotifyBpmChanged, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}
		}
	}
}
