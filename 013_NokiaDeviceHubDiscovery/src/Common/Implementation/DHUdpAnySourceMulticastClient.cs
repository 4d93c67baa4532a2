/*
 * Adapts UdpAnySourceMulticastClient to IUdpAnySourceMulticastClient by forwarding each call, and
 * ChannelListener uses it through that interface. The group address and port are fixed at
 * construction. Joining uses the BeginJoinGroup/EndJoinGroup pair and receiving uses the
 * BeginReceiveFromGroup/EndReceiveFromGroup pair; each End call takes the IAsyncResult that its
 * Begin call returned.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
    /// <summary>
    /// Implements multicast client using real network
    /// </summary> 
    public class DHUdpAnySourceMulticastClient : IUdpAnySourceMulticastClient, IDisposable
    {
        private UdpAnySourceMulticastClient client;

        public DHUdpAnySourceMulticastClient(string address, int port)
        {
            // IPAddress.Parse throws on a malformed address string, so a bad address fails here
            // rather than when joining.
            client = new UdpAnySourceMulticastClient(IPAddress.Parse(address), port);
        }

        public int ReceiveBufferSize
        {
            get
            {
                return client.ReceiveBufferSize;
            }
            set
            {
                client.ReceiveBufferSize = value;
            }
        }

        public IAsyncResult BeginJoinGroup(AsyncCallback callback, object state)
        {
            return client.BeginJoinGroup(callback, state);
        }

        public IAsyncResult BeginReceiveFromGroup(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            return client.BeginReceiveFromGroup(buffer, offset, count, callback, state);
        }

        public void EndJoinGroup(IAsyncResult result)
        {
            client.EndJoinGroup(result);
        }

        public int EndReceiveFromGroup(IAsyncResult result, out IPEndPoint source)
        {
            // Returns the number of bytes written into the buffer given to the Begin call, and
            // sets source to the sender.
            return client.EndReceiveFromGroup(result, out source);
        }

        /// <summary>
        /// From IDisposable, called when object is disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // This object will be cleaned up by the Dispose method.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // There is no finalizer, so the client is released only through Dispose.
                client.Dispose();
            }
        }
    }
}
