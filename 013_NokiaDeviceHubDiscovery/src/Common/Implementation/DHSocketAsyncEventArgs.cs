/*
 * Wraps a SocketAsyncEventArgs as ISocketAsyncEventArgs. Most members read or write straight
 * through to the wrapped args, and SocketArgument hands the raw args to ISocket calls. When the
 * raw args complete, EventCompleted raises Completed with this wrapper as sender and event data,
 * so handlers read the results through the wrapper.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
    /// <summary>
    /// Wraps real socket async event arguments
    /// </summary> 
    public class DHSocketAsyncEventArgs : ISocketAsyncEventArgs
    {
        private SocketAsyncEventArgs eventArgs;

        public DHSocketAsyncEventArgs(SocketAsyncEventArgs e)
        {
            eventArgs = e;
            // Subscribing in the constructor means every completion of the raw args reaches
            // EventCompleted, including the ones DHSocket raises for synchronous results.
            e.Completed += new EventHandler<SocketAsyncEventArgs>(EventCompleted);
        }

        public override event EventHandler<ISocketAsyncEventArgs> Completed;

        public override SocketAsyncEventArgs SocketArgument
        {
            get
            {
                return eventArgs;
            }
        }

        /// <summary>
        /// Unlike the other members, Cancelled is stored on the wrapper itself and never reaches
        /// the raw args.
        /// </summary>
        public override bool Cancelled
        {
            get;
            set; 
        }

        public override int BytesTransferred
        {
            get
            {
                return eventArgs.BytesTransferred;
            }
        }

        public override EndPoint RemoteEndPoint
        {
            get
            {
                return eventArgs.RemoteEndPoint;
            }
            set
            {
                eventArgs.RemoteEndPoint = value;
            }
        }

        public override SocketError SocketError
        {
            get
            {
                return eventArgs.SocketError;
            }
        }

        public override byte[] Buffer
        {
            get
            {
                return eventArgs.Buffer;
            }
        }

        public override SocketAsyncOperation LastOperation
        {
            get
            {
                return eventArgs.LastOperation;
            }
        }

        public override object UserToken
        {
            get
            {
                return eventArgs.UserToken;
            }
            set
            {
                eventArgs.UserToken = value;
            }
        }


        public override void SetBuffer(byte[] buffer, int offset, int count)
        {
            eventArgs.SetBuffer(buffer, offset, count);
        }

        private void EventCompleted(object sender, SocketAsyncEventArgs e)
        {
            // Keeps the wrapper pointing at whichever args instance completed.
            eventArgs = e;

            if (Completed != null)
            {
                // The wrapper is passed as both sender and data, so handlers such as
                // UdpClient.SendEventCompleted get the same object they passed in.
                Completed(this, this);
            }
        }
    }
}
