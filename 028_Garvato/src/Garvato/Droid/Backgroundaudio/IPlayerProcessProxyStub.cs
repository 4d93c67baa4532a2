/*
 * Lets one process drive the player in another over Android Binder. The abstract stub receives
 * transactions and dispatches them to abstract playback, refresh and query methods that a subclass
 * implements. The nested Proxy builds the matching parcels, sends them to the remote binder and
 * reads back an exception status and, for Launch and the Get methods, a result; AsInterface
 * chooses between the two. RegisterCallBack carries an IPlayerProcessProxyCallback binder across,
 * so the process running the player can later call back through that callback's own Proxy. Codes,
 * descriptor and argument order must stay identical on both sides.
 */
using System;
using Android.OS;
using Java.Interop;

namespace Garvato.Droid.Backgroundaudio {

	public abstract class IPlayerProcessProxyStub : Android.OS.Binder, IPlayerProcessProxy {
		/// <summary>
		/// Interface token. Every Proxy call writes it first, and every handled code except the
		/// descriptor query checks it with EnforceInterface, so both processes must use exactly
		/// this string.
		/// </summary>
		private const string descriptor = "garvato.droid.backgroundaudio.IPlayerProcessProxy";
		/// <summary>
		/// Codes 1 to 19 name each call on the wire. The Proxy sends and OnTransact switches on
		/// these same constants, so reusing or shifting a number sends a peer's call to a different
		/// method.
		/// </summary>
		internal const int TransactionLaunch = 1;
		internal const int TransactionPlay = 2;
		internal const int TransactionPause = 3;
		internal const int TransactionStop = 4;
		internal const int TransactionSkipForward = 5;
		internal const int TransactionSkipBackward = 6;
		internal const int TransactionReStart = 7;
		internal const int TransactionRestore = 8;
		internal const int TransactionRegisterCallBack = 9;
		internal const int TransactionUnregisterCallBack = 10;
		internal const int TransactionGetCurrentPlayPosition = 11;
		internal const int TransactionGetCurrentLevels = 12;
		internal const int TransactionRefreshAccountState = 13;
		internal const int TransactionRefreshConfiguration = 14;
		internal const int TransactionRefreshPlaylistProvider = 15;
		internal const int TransactionGetLogContent = 16;
		internal const int TransactionSetSessionId = 17;
		internal const int TransactionPrefetchPlaylist = 18;
		internal const int TransactionSourceChanged = 19;
		/// <summary>
		/// Subclasses implement these on the side that owns the player. A remote caller reaches
		/// them through OnTransact, while a caller in the same process gets this object from
		/// AsInterface and calls them directly.
		/// </summary>
		public abstract bool Launch (string playable, string offlineMix);
		public abstract void Play ();
		public abstract void Pause ();
		public abstract void Stop ();
		public abstract void SkipForward ();
		public abstract void SkipBackward ();
		public abstract void ReStart ();
		public abstract void Restore ();
		public abstract void RegisterCallBack (IPlayerProcessProxyCallback callback);
		public abstract void UnregisterCallBack ();
		public abstract long GetCurrentPlayPosition ();
		public abstract string GetCurrentLevels ();
		public abstract void RefreshAccountState ();
		public abstract void RefreshConfiguration ();
		public abstract void RefreshPlaylistProvider (bool newSessions);
		public abstract string GetLogContent ();
		public abstract void SetSessionId (string sessionId);
		public abstract void PrefetchPlaylist (string playable);
		public abstract void SourceChanged ();
		/// <summary>
		/// Attaching under the descriptor lets QueryLocalInterface hand back this object for
		/// callers in the same process.
		/// </summary>
		public IPlayerProcessProxyStub ()
		{
			this.AttachInterface (this, descriptor);
		}
		/// <summary>
		/// Returns null for a null binder. It returns the local implementation when the binder has
		/// one under the descriptor, and otherwise a new Proxy that sends every call through the
		/// binder.
		/// </summary>
		public static IPlayerProcessProxy AsInterface (Android.OS.IBinder obj)
		{
			if (obj == null) {
				return null;
			}
			Android.OS.IInterface iin = obj.QueryLocalInterface (descriptor);
			if (((iin != null) && (iin is IPlayerProcessProxy))) {
				return ((IPlayerProcessProxy)iin);
			}
			return new IPlayerProcessProxyStub.Proxy (obj);
		}
		public Android.OS.IBinder AsBinder ()
		{
			return this;
		}
		/// <summary>
		/// Every handled case except the descriptor query first checks the interface token, then
		/// reads arguments, calls the implementation, and writes the no-exception marker before any
		/// result. The Proxy relies on that order, because it calls ReadException before it reads
		/// the result.
		/// </summary>
		protected override bool OnTransact (int code, Android.OS.Parcel data, Android.OS.Parcel reply, Android.OS.TransactionFlags flags)
		{
			switch (code) {
			case BinderConsts.InterfaceTransaction:
				reply.WriteString (descriptor);
				return true;
			// Reads playable and then offlineMix, the order in which the Proxy's Launch writes
			// them, and returns the bool as 1 or 0 after the no-exception marker.
			case TransactionLaunch: {
				data.EnforceInterface (descriptor);
				string _arg0;
				_arg0 = data.ReadString ();
				string _arg1;
				_arg1 = data.ReadString ();
				bool _result = this.Launch (_arg0, _arg1);
				reply.WriteNoException ();
				reply.WriteInt ((_result ? (1) : (0)));
				data.WriteString (_arg0);
				data.WriteString (_arg1);
				return true;
			}
			case TransactionPlay:
				data.EnforceInterface (descriptor);
				this.Play ();
				reply.WriteNoException ();
				return true;
			case TransactionPause:
				data.EnforceInterface (descriptor);
				this.Pause ();
				reply.WriteNoException ();
				return true;
			case TransactionStop:
				data.EnforceInterface (descriptor);
				this.Stop ();
				reply.WriteNoException ();
				return true;
			case TransactionSkipForward:
				data.EnforceInterface (descriptor);
				this.SkipForward ();
				reply.WriteNoException ();
				return true;
			case TransactionSkipBackward:
				data.EnforceInterface (descriptor);
				this.SkipBackward ();
				reply.WriteNoException ();
				return true;
			case TransactionReStart:
				data.EnforceInterface (descriptor);
				this.ReStart ();
				reply.WriteNoException ();
				return true;
			case TransactionRestore:
				data.EnforceInterface (descriptor);
				this.Restore ();
				reply.WriteNoException ();
				return true;
			// The callback arrives as a binder and AsInterface turns it back into a callback. A
			// caller in the same process gets its own object, a caller in another process gets a
			// Proxy whose Notify calls travel back, and a null binder gives a null callback.
			case TransactionRegisterCallBack:
				data.EnforceInterface (descriptor);
				// Declared without braces, so its scope is the whole switch block; naming it _arg0
				// would clash with the _arg0 locals declared in the braced cases.
				Garvato.Droid.Backgroundaudio.IPlayerProcessProxyCallback _arg0_;
				_arg0_ = Garvato.Droid.Backgroundaudio.IPlayerProcessProxyCallbackStub.AsInterface (data.ReadStrongBinder ());
				this.RegisterCallBack (_arg0_);
				reply.WriteNoException ();
				data.WriteStrongBinder ((((_arg0_ != null)) ? (_arg0_.AsBinder ()) : (null)));
				return true;
			case TransactionUnregisterCallBack:
				data.EnforceInterface (descriptor);
				this.UnregisterCallBack ();
				reply.WriteNoException ();
				return true;
			case TransactionGetCurrentPlayPosition: {
				data.EnforceInterface (descriptor);
				long _result = this.GetCurrentPlayPosition ();
				reply.WriteNoException ();
				// The position goes as a 64-bit long and is read back with ReadLong in the Proxy.
				reply.WriteLong (_result);
				return true;
			}
			case TransactionGetCurrentLevels: {
				data.EnforceInterface (descriptor);
				string _result = this.GetCurrentLevels ();
				reply.WriteNoException ();
				reply.WriteString (_result);
				return true;
			}
			case TransactionRefreshAccountState:
				data.EnforceInterface (descriptor);
				this.RefreshAccountState ();
				reply.WriteNoException ();
				return true;
			case TransactionRefreshConfiguration:
				data.EnforceInterface (descriptor);
				this.RefreshConfiguration ();
				reply.WriteNoException ();
				return true;
			case TransactionRefreshPlaylistProvider: {
				data.EnforceInterface (descriptor);
				bool _arg0;
				// Any non-zero int means true; the Proxy sends 1 or 0.
				_arg0 = (0 != data.ReadInt ());
				this.RefreshPlaylistProvider (_arg0);
				reply.WriteNoException ();
				data.WriteInt ((_arg0 ? (1) : (0)));
				return true;
			}
			case TransactionGetLogContent: {
				data.EnforceInterface (descriptor);
				string _result = this.GetLogContent ();
				reply.WriteNoException ();
				reply.WriteString (_result);
				return true;
			}
			case TransactionSetSessionId: {
				data.EnforceInterface (descriptor);
				string _arg0;
				_arg0 = data.ReadString ();
				this.SetSessionId (_arg0);
				reply.WriteNoException ();
				data.WriteString (_arg0);
				return true;
			}
			case TransactionPrefetchPlaylist: {
				data.EnforceInterface (descriptor);
				string _arg0;
				_arg0 = data.ReadString ();
				this.PrefetchPlaylist (_arg0);
				reply.WriteNoException ();
				data.WriteString (_arg0);
				return true;
			}
			case TransactionSourceChanged:
				data.EnforceInterface (descriptor);
				this.SourceChanged ();
				reply.WriteNoException ();
				return true;
			}
			// Codes not listed above are passed to the base Binder handler.
			return base.OnTransact (code, data, reply, flags);
		}
		public class Proxy : Java.Lang.Object, Garvato.Droid.Backgroundaudio.IPlayerProcessProxy {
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
				return IPlayerProcessProxyStub.descriptor;
			}
			/// <summary>
			/// Writes the token, playable and offlineMix, then runs the transaction. ReadException
			/// rethrows any exception recorded remotely, and the int result is then decoded, with
			/// any non-zero value meaning true. Both parcels are recycled in finally, even on
			/// failure.
			/// </summary>
			public bool Launch (string playable, string offlineMix)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					_data.WriteString (playable);
					_data.WriteString (offlineMix);
					remote.Transact (IPlayerProcessProxyStub.TransactionLaunch, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}
			/// <summary>
			/// Calls without a result or arguments send only the token under their code. They then
			/// call ReadException, so a failure on the remote side surfaces in this caller.
			/// </summary>
			public void Play ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionPlay, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public void Pause ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionPause, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public void Stop ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionStop, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public void SkipForward ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionSkipForward, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public void SkipBackward ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionSkipBackward, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public void ReStart ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionReStart, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public void Restore ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionRestore, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			/// <summary>
			/// The callback is sent as its binder, or as null when callback is null. The receiving
			/// stub rebuilds it with IPlayerProcessProxyCallbackStub.AsInterface.
			/// </summary>
			public void RegisterCallBack (Garvato.Droid.Backgroundaudio.IPlayerProcessProxyCallback callback)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					_data.WriteStrongBinder ((((callback != null)) ? (callback.AsBinder ()) : (null)));
					remote.Transact (IPlayerProcessProxyStub.TransactionRegisterCallBack, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public void UnregisterCallBack ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionUnregisterCallBack, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			/// <summary>
			/// Reads the exception status before the long, in the order the stub writes them.
			/// </summary>
			public long GetCurrentPlayPosition ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				long _result;
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionGetCurrentPlayPosition, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadLong ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}
			/// <summary>
			/// WriteString and ReadString carry null, so a null result on the remote side comes
			/// back here as null.
			/// </summary>
			public string GetCurrentLevels ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionGetCurrentLevels, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}
			public void RefreshAccountState ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionRefreshAccountState, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public void RefreshConfiguration ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionRefreshConfiguration, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			/// <summary>
			/// newSessions is sent as 1 for true and 0 for false.
			/// </summary>
			public void RefreshPlaylistProvider (bool newSessions)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					_data.WriteInt ((newSessions ? (1) : (0)));
					remote.Transact (IPlayerProcessProxyStub.TransactionRefreshPlaylistProvider, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			public string GetLogContent ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionGetLogContent, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}
			/// <summary>
			/// Sends sessionId as the only value after the token; the stub reads exactly one string
			/// for this code.
			/// </summary>
			public void SetSessionId (string sessionId)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					_data.WriteString (sessionId);
					remote.Transact (IPlayerProcessProxyStub.TransactionSetSessionId, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			/// <summary>
			/// Sends playable as the only value after the token, matching the single ReadString in
			/// the TransactionPrefetchPlaylist case.
			/// </summary>
			public void PrefetchPlaylist (string playable)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					_data.WriteString (playable);
					remote.Transact (IPlayerProcessProxyStub.TransactionPrefetchPlaylist, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
			/// <summary>
			/// Last code in the table. A new call needs a new constant, a case in OnTransact and a
			/// Proxy method, all added together.
			/// </summary>
			public void SourceChanged ()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IPlayerProcessProxyStub.descriptor);
					remote.Transact (IPlayerProcessProxyStub.TransactionSourceChanged, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}
		}
	}
}
