/*
 * Listens on a UDP multicast group and turns each datagram into a ChannelEvent. Start asks to join
 * the group, and BeginReceive completes the join and hands off to ReadDataFromGroup. That method
 * posts one receive into the shared receiveBuffer; Receive decodes it as UTF-8, HandleData parses
 * it and raises the event, and then the next receive is posted. Any join or receive failure is
 * traced and calls Start again, so the loop rejoins the group instead of stopping. ChannelEvent is
 * raised from these completion callbacks.
 */
using Nokia.DeviceHub.Common;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Nokia.DeviceHub.Discovery.Common
{
    public class ChannelListener : IChannelListener
    {
        private ILogger logger;
        private string identifier;
        /// <summary>
        /// True once a join request has been issued without an exception. It does not wait for the
        /// join to complete, and it is reset only when Start runs again.
        /// </summary>
        private bool isListening;
        /// <summary>
        /// One buffer is reused by every receive. Only one receive is outstanding at a time, and
        /// its data is decoded before the next receive is posted.
        /// </summary>
        private byte[] receiveBuffer;
        private IUdpAnySourceMulticastClient client;
        private IChannelMessageParser messageParser;

        public ChannelListener(ILogger inLogger, IUdpAnySourceMulticastClient inClient, IChannelMessageParser inMessageParser, 
            string inIdentifier, int bufferSize)
        {
            logger = inLogger;
            identifier = inIdentifier;
            messageParser = inMessageParser;
            client = inClient;
            receiveBuffer = new byte[bufferSize];
        }

        public event ChannelActivity ChannelEvent;

        public string Identifier
        {
            get
            {
                return identifier;
            }
        }

        public bool IsListening
        {
            get
            {
                return isListening;
            }
        }

        public void Start()
        {
            try
            {
                // Cleared first so that a join request that throws leaves IsListening false. It
                // becomes true as soon as the request is issued, before the join completes in
                // BeginReceive.
                this.isListening = false;
                client.BeginJoinGroup(new AsyncCallback(BeginReceive), null);
                this.isListening = true;
            }
            catch (InvalidOperationException e)
            {
                Tracer.Trace("ChannelListener: " + e.Message);
            }
            catch (SocketException e)
            {
                // Other socket errors are dropped without a trace, and the listener stays stopped
                // until Start is called again.
                if (e.SocketErrorCode == SocketError.NetworkDown)
                {
                    Tracer.Trace("ChannelListener: network down.");
                }
            }
        }

        private void BeginReceive(IAsyncResult result)
        {
            try
            {
                client.EndJoinGroup(result);

                // Asks the socket for a receive buffer matching receiveBuffer, for example 66000
                // bytes when FactoryDiscoveryCommon builds the listener.
                client.ReceiveBufferSize = receiveBuffer.Length;
            }
            catch (SocketException e)
            {
                Tracer.Trace("ChannelListener: join exception: " + e.Message);
                // A failed join retries at once by issuing a new join request.
                Start();
                return;
            }
            catch (InvalidOperationException e)
            {
                Tracer.Trace("ChannelListener: " + e.Message);
                Start();
                return;
            }
            Tracer.Trace(identifier + " started listening channel");
            ReadDataFromGroup();
        }

        private void ReadDataFromGroup()
        {
            try
            {
                // Receive runs when a datagram arrives. Offset 0 and the full length let one
                // datagram fill the buffer.
                client.BeginReceiveFromGroup(receiveBuffer, 0, receiveBuffer.Length, new AsyncCallback(Receive), null);
            }
            catch (SocketException e)
            {
                Tracer.Trace("ChannelListener: socket exception: " + e.Message);
                Start();
            }
            catch (InvalidOperationException e)
            {
                Tracer.Trace("ChannelListener: not joined to a group: " + e.Message);
                Start();
            }
        }

        private void Receive(IAsyncResult result)
        {
            IPEndPoint senderEndpoint = null;
            int bytesReceived = 0;

            try
            {
                bytesReceived = client.EndReceiveFromGroup(result, out senderEndpoint);
                // Only the first bytesReceived bytes belong to this datagram; the rest of the
                // buffer may still hold an older, longer one.
                String receivedData = Encoding.UTF8.GetString(receiveBuffer, 0, bytesReceived);
                HandleData(receivedData, senderEndpoint);

                // Posted only after HandleData returns, because the next receive overwrites the
                // same buffer.
                ReadDataFromGroup();
            }
            catch (SocketException e)
            {
                // MessageSize means the datagram did not fit in receiveBuffer. It gets its own
                // trace but is handled like any other error, by rejoining.
                if (e.ErrorCode == (int)SocketError.MessageSize)
                {
                    Tracer.Trace("ChannelListener: Message too big for the buffer");
                }
                else
                {
                    Tracer.Trace("ChannelListener: Receive Exception " + e.Message);
                }
                Start();
            }
            catch (InvalidOperationException e)
            {
                Tracer.Trace("ChannelListener: " + e.Message);
                Start();
            }
        }

        private void HandleData(string data, IPEndPoint endPoint)
        {
            try
            {
                ChannelMessage message = messageParser.Parse(data);

                // Datagrams whose parsed reference is null or whitespace raise no event. A null
                // message from the parser throws here and lands in the catch.
                if (ChannelEvent != null && !string.IsNullOrWhiteSpace(message.EndPointReference))
                {
                    ChannelEvent(this, new ChannelActivityEventArgs(
                        message.EndPointReference, message.Status, endPoint));
                }
            }
            catch (Exception e)
            {
                // Parser errors and exceptions from subscribers are traced and swallowed. Receive
                // catches only socket and invalid-operation errors, so anything else escaping from
                // here would end the loop.
                Tracer.Trace("ChannelListener: Exception on handleData: " + e.Message);
            }
        }
    }
}
