/*
 * Abstraction over SocketAsyncEventArgs. SocketArgument exposes the raw args to pass into ISocket
 * calls, and Completed reports completion with the abstraction itself as data. Cancelled,
 * RemoteEndPoint and UserToken are virtual auto-properties that subclasses may forward to the raw
 * args, as DHSocketAsyncEventArgs does for the last two.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Nokia.DeviceHub.Discovery.Common
{
    public abstract class ISocketAsyncEventArgs : EventArgs
    {
        public abstract event EventHandler<ISocketAsyncEventArgs> Completed;

        public abstract SocketAsyncEventArgs SocketArgument
        {
            get;
        }

        public virtual bool Cancelled
        {
            get;
            set;
        }

        public virtual EndPoint RemoteEndPoint
        {
            get;
            set;
        }

        public virtual object UserToken
        {
            get;
            set;
        }

        public abstract byte[] Buffer
        {
            get;
        }

        public abstract int BytesTransferred
        {
            get;
        }

        public abstract SocketAsyncOperation LastOperation
        {
            get;
        }

        public abstract SocketError SocketError
        {
            get;
        }

        public abstract void SetBuffer(byte[] buffer, int offset, int count);
    }
}
