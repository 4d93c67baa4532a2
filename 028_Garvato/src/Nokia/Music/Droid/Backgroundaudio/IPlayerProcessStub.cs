/*
 * Implements both sides of a hand-written Android Binder interface for controlling background
 * audio from another process. The abstract stub registers itself under a descriptor. For each
 * incoming code, OnTransact checks the caller's interface token, reads the arguments, calls the
 * matching abstract method that a subclass supplies, and writes the header and any result to the
 * reply parcel. AsInterface hands a caller either the stub itself, when the binder is local, or a
 * Proxy wrapping the remote IBinder. Each Proxy method writes the same token and its arguments in
 * a fixed order, calls Transact with the matching code and reads back the exception header and any
 * return value, so both sides must agree on codes, token and argument order.
 */
using System;

using Android.OS;

namespace Nokia.Music.Droid.Backgroundaudio
{
    public abstract class IPlayerProcessStub : Binder, IPlayerProcess
    {
        // Descriptor of parcellable aidl
        // Indentifier of aidl, cannot be other strings
        private const string descriptor = "nokia.music.droid.backgroundaudio.IPlayerProcess";

        // Transaction id for method, must be unique
        internal const int TransactionLaunch = 1;
        /// <summary>
        /// Proxy sends these codes and OnTransact dispatches on them, so a changed value changes
        /// both sides at once. Any code not listed here falls through to the base Binder handling.
        /// </summary>
        internal const int TransactionPlay = 2;
        internal const int TransactionPause = 3;
        internal const int TransactionStop = 4;
        internal const int TransactionSkipForward = 5;
        internal const int TransactionSkipBackward = 6;
        internal const int TransactionRestore = 7;
        internal const int TransactionRegisterCallBack = 8;
        internal const int TransactionUnregisterCallBack = 9;
        internal const int TransactionGetCurrentPlayPosition = 10;
        internal const int TransactionRefreshAccountState = 11;
        internal const int TransactionGetLogContent = 12;
        internal const int TransactionSetSessionId = 13;

        /// <summary>
        /// AttachInterface records this object under the descriptor, so that QueryLocalInterface on
        /// this binder in the same process returns the stub itself; AsInterface relies on that.
        /// </summary>
        public IPlayerProcessStub()
        {
            // Must be attached to IPC service
            this.AttachInterface(this, descriptor);
        }

        /// <summary>
        /// A null binder yields null. A binder from the same process returns the stub, and calls
        /// run directly without parcels. A binder from another process has no local interface, so
        /// each call goes through a new Proxy.
        /// </summary>
        public static IPlayerProcess AsInterface(IBinder obj)
        {
            if (obj == null)
            {
                return null;
            }

            // We are in the local process, so return it
            IInterface iin = obj.QueryLocalInterface(descriptor);
            // The type test means that an interface found under this descriptor that is not an
            // IPlayerProcess is not cast; a Proxy is used instead.
            if (iin != null && iin is IPlayerProcess)
            {
                return (IPlayerProcess)iin;
            }

            // We are in the server process, need to return the proxy
            return new Proxy(obj);
        }

        /// <summary>
        /// The stub is itself a Binder, so it is the IBinder that clients receive.
        /// </summary>
        public IBinder AsBinder()
        {
            return this;
        }

        #region Transaction handling

        /// <summary>
        /// Read parameters from client and call local method, return values to client
        /// </summary>
        /// <param name="code">Transaction id</param>
        /// <param name="data">Data from client</param>
        /// <param name="reply">Return value</param>
        /// <param name="flags">Operational flags</param>
        protected override bool OnTransact(int code, Parcel data, Parcel reply, TransactionFlags flags)
        {
            // Every handled case returns true to report that the code was consumed.
            // EnforceInterface throws if the caller's token does not match this descriptor, so it
            // stays the first read in each case, matching Proxy writing WriteInterfaceToken before
            // anything else.
            switch (code)
            {
                // If the method is the interface method
                case TransactionLaunch:
                    {
                        // Check descriptor to keep correct
                        data.EnforceInterface(descriptor);

                        // Read paremeters
                        string playable = null;
                        // Arguments are read in the order Proxy wrote them: the token, then the
                        // playable string.
                        playable = data.ReadString();
                        // The result is computed before the reply header is written, and
                        // Proxy.Launch reads the header and then the int in that same order.
                        bool result = this.Launch(playable);

                        // Return value to client
                        reply.WriteNoException();

                        // End of transaction
                        reply.WriteInt(result ? 1 : 0);
                        data.WriteString(playable);
                        return true;
                    }

                // (Continue transaction and write response according to different methods)
                case TransactionPlay:
                    {
                        // Cases with no arguments and no return value only check the token, call
                        // the method and write the no-exception header, which Proxy's
                        // ReadException consumes.
                        data.EnforceInterface(descriptor);
                        this.Play();
                        reply.WriteNoException();
                        return true;
                    }

                case TransactionPause:
                    {
                        data.EnforceInterface(descriptor);
                        this.Pause();
                        reply.WriteNoException();
                        return true;
                    }

                case TransactionStop:
                    {
                        data.EnforceInterface(descriptor);
                        this.Stop();
                        reply.WriteNoException();
                        return true;
                    }

                case TransactionSkipForward:
                    {
                        data.EnforceInterface(descriptor);
                        this.SkipForward();
                        reply.WriteNoException();
                        return true;
                    }

                case TransactionSkipBackward:
                    {
                        data.EnforceInterface(descriptor);
                        this.SkipBackward();
                        reply.WriteNoException();
                        return true;
                    }

                case TransactionRestore:
                    {
                        data.EnforceInterface(descriptor);
                        // Restore is declared void, so the reply is written as soon as the call
                        // returns, even when the implementation in BackgroundAudioBinder is still
                        // awaiting.
                        this.Restore();
                        reply.WriteNoException();
                        return true;
                    }

                case TransactionRegisterCallBack:
                    {
                        data.EnforceInterface(descriptor);
                        IBackgroundAudioServiceCallback callback = null;

                        // Convert client IBinder into server interface
                        callback = IBackgroundAudioServiceCallbackStub.AsInterface(data.ReadStrongBinder());
                        // The strong binder read here is the one Proxy.RegisterCallBack wrote
                        // right after the token.
                        this.RegisterCallBack(callback);
                        reply.WriteNoException();

                        // Write server interface
                        data.WriteStrongBinder(callback != null ? callback.AsBinder() : null);
                        return true;
                    }

                case TransactionUnregisterCallBack:
                    {
                        data.EnforceInterface(descriptor);
                        this.UnregisterCallBack();
                        reply.WriteNoException();
                        return true;
                    }

                case TransactionGetCurrentPlayPosition:
                    {
                        data.EnforceInterface(descriptor);
                        // Written as a 64-bit long to match Proxy's ReadLong;
                        // BackgroundAudioBinder returns 0 when its controller is gone.
                        var playbackPosition = GetCurrentPlayPosition();
                        reply.WriteNoException();

                        // Write return value
                        reply.WriteLong(playbackPosition);
                        return true;
                    }

                case TransactionRefreshAccountState:
                    {
                        data.EnforceInterface(descriptor);
                        this.RefreshAccountState();
                        reply.WriteNoException();
                        return true;
                    }

                case TransactionGetLogContent:
                    {
                        data.EnforceInterface(descriptor);
                        // The log may be null; Parcel.WriteString accepts null and Proxy's
                        // ReadString gives null back.
                        var logInfo = this.GetLogContent();
                        reply.WriteNoException();
                        reply.WriteString(logInfo);
                        return true;
                    }

                case TransactionSetSessionId:
                    {
                        data.EnforceInterface(descriptor);
                        string sessionId = null;
                        // The session id is the only argument, read straight after the token.
                        sessionId = data.ReadString();
                        this.SetSessionId(sessionId);

                        // Return value
                        reply.WriteNoException();
                        data.WriteString(sessionId);
                        return true;
                    }

                // Interface transaction, answers with the descriptor
                case BinderConsts.InterfaceTransaction:
                    {
                        // Answers a descriptor query with the interface name, with no token check.
                        reply.WriteString(descriptor);
                        return true;
                    }
            }

            // Codes not handled above go to Binder's default handling.
            return base.OnTransact(code, data, reply, flags);
        }

        /// <summary>
        /// Subclasses supply these methods. OnTransact calls them on a Binder thread for remote
        /// callers, and local callers call them directly when AsInterface returned the stub.
        /// </summary>
        public abstract bool Launch(string playable);

        public abstract void Play();

        public abstract void Pause();

        public abstract void Stop();

        public abstract void SkipForward();

        public abstract void SkipBackward();

        public abstract void Restore();

        public abstract void RegisterCallBack(IBackgroundAudioServiceCallback callback);

        public abstract void UnregisterCallBack();

        public abstract long GetCurrentPlayPosition();

        public abstract void RefreshAccountState();

        public abstract string GetLogContent();

        public abstract void SetSessionId(string sessionId);

        #endregion

        /// <summary>
        /// Code to send to IPC service (Agent of IPC service object on client side)
        /// </summary>
        public class Proxy : Java.Lang.Object, IPlayerProcess
        {
            /// <summary>
            /// Binder of the remote stub; every method sends its transaction through it.
            /// </summary>
            private IBinder remote;

            public Proxy(IBinder remote)
            {
                this.remote = remote;
            }

            /// <summary>
            /// Returns the wrapped remote binder, not the proxy itself, so the result can be
            /// written to a parcel or passed on.
            /// </summary>
            public IBinder AsBinder()
            {
                return this.remote;
            }

            /// <summary>
            /// The same descriptor the stub checks with EnforceInterface.
            /// </summary>
            public string GetInterfaceDescriptor()
            {
                return descriptor;
            }

            #region Methods in the remote object

            /// <summary>
            /// Get method call, pass parameters, call transaction to remote object, return method result
            /// </summary>
            public bool Launch(string playable)
            {
                // Parcel.Obtain takes parcels from Android's pool, and the finally block recycles
                // them whether Transact or ReadException throws.
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;

                // Flags 0 make the call synchronous: Transact blocks until OnTransact on the other
                // side has written the reply.
                try
                {
                    // Token first, then the argument, matching the read order in OnTransact.
                    data.WriteInterfaceToken(descriptor);
                    data.WriteString(playable);

                    // Invoke binder ontransact callback's method
                    this.remote.Transact(TransactionLaunch, data, reply, 0);
                    // ReadException throws on this side if the service wrote an exception instead
                    // of the no-exception header, so the result is only read after a clean header.
                    reply.ReadException();

                    // Return value can only be bool and interger (true is 1, false is 0), other types must be processed
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    // Return user space
                    reply.Recycle();
                    data.Recycle();
                }

                return result;
            }

            public void Play()
            {
                // Follows the Launch pattern with no argument and no return value; the synchronous
                // call still waits so that ReadException can report a failure in the service.
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();

                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(TransactionPlay, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public void Pause()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();

                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(TransactionPause, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public void Stop()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();

                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(TransactionStop, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public void SkipForward()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();

                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(TransactionSkipForward, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public void SkipBackward()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();

                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(TransactionSkipBackward, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public void Restore()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();

                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(TransactionRestore, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public void RegisterCallBack(IBackgroundAudioServiceCallback callback)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();

                try
                {
                    // The token must come first even when a null callback is sent, because
                    // OnTransact enforces it before reading the binder.
                    data.WriteInterfaceToken(descriptor);

                    // Write client IBinder object, service will pass service IBinder object to callback
                    data.WriteStrongBinder(callback != null ? callback.AsBinder() : null);
                    this.remote.Transact(TransactionRegisterCallBack, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public void UnregisterCallBack()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();

                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(TransactionUnregisterCallBack, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public long GetCurrentPlayPosition()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                // Starts at 0, but an exception from Transact or ReadException propagates and is
                // not replaced by this default.
                long mediaPosition = 0L;

                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(TransactionGetCurrentPlayPosition, data, reply, 0);
                    reply.ReadException();

                    // Read return value from service
                    mediaPosition = reply.ReadLong();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }

                return mediaPosition;
            }

            public void RefreshAccountState()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();

                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(TransactionRefreshAccountState, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            public string GetLogContent()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                // Starts null, so a null log from the service and an unread value look the same to
                // the caller.
                string log = null;

                try
                {
                    data.WriteInterfaceToken(descriptor);
                    this.remote.Transact(TransactionGetLogContent, data, reply, 0);
                    reply.ReadException();

                    // Read return value from service
                    log = reply.ReadString();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }

                return log;
            }

            public void SetSessionId(string sessionId)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // The session id is written after the token, matching the single ReadString in
                    // OnTransact.
                    data.WriteString(sessionId);
                    this.remote.Transact(TransactionSetSessionId, data, reply, 0);
                    reply.ReadException();
                }
                finally
                {
                    data.Recycle();
                }
            }

            #endregion
        }
    }
}
