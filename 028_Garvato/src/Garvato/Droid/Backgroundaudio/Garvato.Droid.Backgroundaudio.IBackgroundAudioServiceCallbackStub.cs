/*
 * Carries the service-to-client callback interface across a process boundary with Android binder.
 * A receiving side subclasses the stub and implements the abstract notify methods, and the stub's
 * OnTransact reads each incoming parcel by its transaction code and dispatches to them. The
 * sending side gets a Proxy from AsInterface, whose methods write the interface token and
 * arguments into a parcel and transact it with the matching code. Both sides depend on the shared
 * descriptor, the transaction numbers and the argument order matching exactly.
 */
namespace Garvato.Droid.Backgroundaudio {
	public abstract class IBackgroundAudioServiceCallbackStub : Android.OS.Binder, IBackgroundAudioServiceCallback {

		public IBackgroundAudioServiceCallbackStub ()
		{
			// Registering this object under the descriptor lets QueryLocalInterface in AsInterface
			// return it directly for in-process callers instead of wrapping it in a Proxy.
			AttachInterface (this, descriptor);
		}

		/// <summary>
		/// Interface token written by the Proxy and checked by EnforceInterface; a mismatch makes
		/// the incoming call fail, so both ends must use the same string.
		/// </summary>
		static readonly string descriptor = "garvato.droid.backgroundaudio.IBackgroundAudioServiceCallback";
		/// <summary>
		/// Transaction codes sent by the Proxy; OnTransact switches on the literal values 1 to 7,
		/// so renumbering any of these must be mirrored in its case labels.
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
		/// Returns null for a null binder, the local implementation when the binder lives in this
		/// process, and otherwise a Proxy that forwards each call over binder.
		/// </summary>
		public static Garvato.Droid.Backgroundaudio.IBackgroundAudioServiceCallback AsInterface (Android.OS.IBinder obj)
		{
			if (obj == null)
				return null;
			Android.OS.IInterface iface = obj.QueryLocalInterface (descriptor);
			if (iface != null && iface is Garvato.Droid.Backgroundaudio.IBackgroundAudioServiceCallback)
				return (Garvato.Droid.Backgroundaudio.IBackgroundAudioServiceCallback)iface;
			return new IBackgroundAudioServiceCallbackStub.Proxy (obj);
		}

		public Android.OS.IBinder AsBinder ()
		{
			return this;
		}

		protected override bool OnTransact (int code, Android.OS.Parcel data, Android.OS.Parcel reply, Android.OS.TransactionFlags flags)
		{
			// Each case first checks the interface token, then reads arguments in exactly the
			// order the Proxy wrote them, calls the implementation and writes a no-exception
			// reply.
			switch (code) {
			case 1:
				{
					data.EnforceInterface (descriptor);
					int state = 0;
					state = data.ReadInt ();
					this.NotifyPlayerStateChanged (state);
					reply.WriteNoException ();
					data.WriteInt (state);
					return true;
				}
			case 2:
				{
					data.EnforceInterface (descriptor);
					string json = null;
					json = data.ReadString ();
					this.NotifyNextTrackArtworkChanged (json);
					reply.WriteNoException ();
					data.WriteString (json);
					return true;
				}
			case 3:
				{
					data.EnforceInterface (descriptor);
					this.NotifySwappedToOfflineMix ();
					reply.WriteNoException ();
					return true;
				}
			case 4:
				{
					data.EnforceInterface (descriptor);
					string json = null;
					json = data.ReadString ();
					this.NotifyPlayerDetailsChanged (json);
					reply.WriteNoException ();
					data.WriteString (json);
					return true;
				}
			case 5:
				{
					data.EnforceInterface (descriptor);
					string json = null;
					json = data.ReadString ();
					this.NotifyPlayerPlayable (json);
					reply.WriteNoException ();
					data.WriteString (json);
					return true;
				}
			case 6:
				{
					data.EnforceInterface (descriptor);
					int _error_type = 0;
					_error_type = data.ReadInt ();
					string _error_code = null;
					_error_code = data.ReadString ();
					bool _fatal = false;
					// The bool travels as an int: the Proxy writes 1 or 0, and any nonzero value
					// reads back as true.
					_fatal = 0 != data.ReadInt ();
					this.NotifyError (_error_type, _error_code, _fatal);
					reply.WriteNoException ();
					data.WriteInt (_error_type);
					data.WriteString (_error_code);
					data.WriteInt (_fatal ? 1 : 0);
					return true;
				}
			case 7:
				{
					data.EnforceInterface (descriptor);
					int bpm = 0;
					bpm = data.ReadInt ();
					this.NotifyBpmChanged (bpm);
					reply.WriteNoException ();
					data.WriteInt (bpm);
					return true;
				}
			// The binder interface-query transaction; answering with the descriptor lets the peer
			// identify this interface.
			case Android.OS.BinderConsts.InterfaceTransaction:
				reply.WriteString (descriptor);
				return true;
			}
			// Codes not matched above are left to the base Binder implementation.
			return base.OnTransact (code, data, reply, flags);
		}

		/// <summary>
		/// Client-side wrapper for a callback living in another process; each method packs its
		/// arguments into a parcel and transacts it on the held binder, which AsBinder hands back.
		/// </summary>
		public class Proxy : Java.Lang.Object, Garvato.Droid.Backgroundaudio.IBackgroundAudioServiceCallback {
			Android.OS.IBinder remote;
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
				return IBackgroundAudioServiceCallbackStub.descriptor;
			}

			public void NotifyPlayerStateChanged (int state)
			{
				// Parcels come from a shared pool, and the finally block returns this one even if
				// Transact throws. Flags 0 make the call synchronous, and the null reply means
				// nothing is read back.
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBackgroundAudioServiceCallbackStub.descriptor);
					_data.WriteInt (state);
					this.remote.Transact (IBackgroundAudioServiceCallbackStub.TransactionNotifyPlayerStateChanged, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}

			public void NotifyNextTrackArtworkChanged (string json)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBackgroundAudioServiceCallbackStub.descriptor);
					_data.WriteString (json);
					this.remote.Transact (IBackgroundAudioServiceCallbackStub.TransactionNotifyNextTrackArtworkChanged, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}

			public void NotifySwappedToOfflineMix ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBackgroundAudioServiceCallbackStub.descriptor);
					this.remote.Transact (IBackgroundAudioServiceCallbackStub.TransactionNotifySwappedToOfflineMix, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}

			public void NotifyPlayerDetailsChanged (string json)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBackgroundAudioServiceCallbackStub.descriptor);
					_data.WriteString (json);
					this.remote.Transact (IBackgroundAudioServiceCallbackStub.TransactionNotifyPlayerDetailsChanged, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}

			public void NotifyPlayerPlayable (string json)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBackgroundAudioServiceCallbackStub.descriptor);
					_data.WriteString (json);
					this.remote.Transact (IBackgroundAudioServiceCallbackStub.TransactionNotifyPlayerPlayable, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}

			public void NotifyError (int errorType, string errorCode, bool isFatal)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBackgroundAudioServiceCallbackStub.descriptor);
					// Argument order here must match the reads in OnTransact case 6: int, then
					// string, then the bool as 1 or 0.
					_data.WriteInt (errorType);
					_data.WriteString (errorCode);
					_data.WriteInt (isFatal ? 1 : 0);
					this.remote.Transact (IBackgroundAudioServiceCallbackStub.TransactionNotifyError, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}

			public void NotifyBpmChanged (int bpm)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBackgroundAudioServiceCallbackStub.descriptor);
					_data.WriteInt (bpm);
					this.remote.Transact (IBackgroundAudioServiceCallbackStub.TransactionNotifyBpmChanged, _data, null, 0);
				} finally {
					_data.Recycle ();
				}
			}

		}

	}
}
