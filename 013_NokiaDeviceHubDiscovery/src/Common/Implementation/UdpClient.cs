/*
 * Sends one UDP message and then collects unicast replies. SendMessageAndWaitResponses starts the
 * send and the MaxWaitTime timer. SendEventCompleted handles every completion: after the send it
 * reuses the same event args to receive on UnicastPort, and after each receive it passes the text
 * to the caller's callback and posts the next receive. Receive posts each receive and runs
 * synchronous completions inline. The exchange ends through OnSendDone when the timer fires, the
 * send fails or a receive cannot be posted. IsBusy marks an exchange in progress and stops Socket
 * from being swapped.
 */
using Nokia.DeviceHub.Common;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
    public class UdpClient : IUdpClient
    {
        private ITimer timer;
        private ISocket socket;
        /// <summary>
        /// Shared by every receive of an exchange; its length also sets the socket's receive buffer
        /// size.
        /// </summary>
        private byte[] receiveBuffer;
        /// <summary>
        /// The send's event args, kept so that a receive which completes synchronously can be
        /// handed to SendEventCompleted.
        /// </summary>
        private ISocketAsyncEventArgs receiveEvent;
        private class UserToken
        {
            public Action<string, EndPoint, object> Callback
            {
                get;
                set;
            }

            public object CallerUserToken
            {
                get;
                set;
            }
        }
        public UdpClient(ISocket inSocket, ITimer inTimer, byte[] inReceiveBuffer)
        {
            receiveBuffer = inReceiveBuffer;
            this.Socket = inSocket;
            timer = inTimer;
        }

        public event UdpClientDoneEventHandler SendMessageDone;

        public ISocket Socket
        {
            get
            {
                return socket;
            }
            set
            {
                // Ignored while an exchange is running, so the socket cannot change under a
                // pending send or receive.
                if (value != socket && !IsBusy)
                {
                    socket = value;
                }
            }
        }

        public bool IsBusy
        {
            get;
            private set;
        }

        public int UnicastPort
        {
            get;
            set;
        }

        public int MaxWaitTime
        {
            get;
            set;
        }

        public bool SendMessageAndWaitResponses(IUdpMessage message, ISocketAsyncEventArgs sendEvent,
            Action<string, EndPoint, object> responseCallback, object userToken = null)
        {
            // A closed socket refuses the exchange up front, and no event is raised.
            if (Socket.Closed)
            {
                return false;
            }
            try
            {
                byte[] buffer = Encoding.UTF8.GetBytes(message.Content);
                // The send buffer is sized to the message; for example, content "hello" gives 5
                // bytes.
                Socket.SendBufferSize = buffer.Length;
                // The caller's callback and token travel on the event args, so later receive
                // completions can find them.
                sendEvent.UserToken = new UserToken() { Callback = responseCallback, CallerUserToken = userToken };
                sendEvent.SetBuffer(buffer, 0, buffer.Length);
                sendEvent.Completed += new EventHandler<ISocketAsyncEventArgs>(SendEventCompleted);

                var asyncOperation = Socket.SendToAsync(sendEvent.SocketArgument);
                // With DHSocket as the socket this is true whenever the socket is open, because
                // DHSocket reports even synchronous sends through Completed.
                IsBusy = asyncOperation;
                if (asyncOperation)
                {
                    // MaxWaitTime bounds the whole exchange, covering the send and all replies.
                    // With DHTimer, 3000 ends it after 3 seconds.
                    timer.Start(new Action<object>(TimerFinishSend), MaxWaitTime, null);
                }
                return asyncOperation;
            }
            catch (Exception e)
            {
                // Setup and send errors are traced, and the method then returns false without
                // raising SendMessageDone.
                Tracer.Trace("Socket exception " + e.Message);
            }
            return false;
        }

        public void Close()
        {
            if (!Socket.Closed)
            {
                Socket.Close();
            }
        }

        private void SendEventCompleted(object sender, ISocketAsyncEventArgs e)
        {
            if (e.SocketError != SocketError.Success)
            {
                // A failed send or receive disposes the socket and ends the exchange as
                // unsuccessful.
                Socket.Dispose();
                OnSendDone(false);
            }
            else
            {
                // After Close, the next completion lands here and ends the exchange as successful.
                if (socket.Closed)
                {
                    OnSendDone(true);
                    return;
                }
                if (e.LastOperation == SocketAsyncOperation.SendTo)
                {
                    // Switches the same args from sending to receiving. RemoteEndPoint is set to
                    // any address on UnicastPort because ReceiveFromAsync needs it, and each
                    // completion replaces it with the sender's endpoint.
                    Socket.ReceiveBufferSize = receiveBuffer.Length;
                    e.RemoteEndPoint = new IPEndPoint(IPAddress.Any, UnicastPort);
                    e.SetBuffer(receiveBuffer, 0, receiveBuffer.Length);
                    receiveEvent = e;
                    Receive(e.SocketArgument);
                }
                else if (e.LastOperation == SocketAsyncOperation.ReceiveFrom)
                {
                    var token = e.UserToken as UserToken;
                    var receiveCallback = token.Callback;

                    // Empty datagrams are skipped but still lead to the next receive.
                    if (e.BytesTransferred > 0)
                    {
                        string received = Encoding.UTF8.GetString(e.Buffer, 0, e.BytesTransferred);
                        receiveCallback(received, e.RemoteEndPoint, token.CallerUserToken);
                    }
                    // The next receive is posted right away, so replies are handled one at a time.
                    Receive(e.SocketArgument);
                }
            }
        }

        private void Receive(SocketAsyncEventArgs e)
        {
            // wasError stays true unless ReceiveFromAsync returns normally.
            bool wasError = true;
            bool pending = true;
            try
            {
                pending = Socket.ReceiveFromAsync(e);
                wasError = false;
            }
            catch (ObjectDisposedException) // socket is disposed
            {
            }
            catch (SocketException)
            {
            }
            catch (Exception ex)
            {
                Tracer.Trace("Socket exception " + ex.Message);
            }
            if (wasError)
            {
                // A receive that cannot be posted, for example on a disposed socket, ends the
                // exchange as successful.
                OnSendDone(true);
            }
            else if (!pending)
            {
                // A synchronous completion raises no event, so it is processed here through the
                // saved wrapper.
                SendEventCompleted(this, receiveEvent);
            }
        }

        /// <summary>
        /// Guarded by IsBusy so the timer, an error and a failed receive together raise
        /// SendMessageDone only once. An exchange ended early stops its timer, so the next send can
        /// start its own.
        /// </summary>
        private void OnSendDone(bool success)
        {
            if (!IsBusy)
            {
                return;
            }
            IsBusy = false;
            timer.Stop();
            if (SendMessageDone != null)
            {
                SendMessageDone(this, new UdpClientDoneEventArgs(success));
            }
        }

        private void TimerFinishSend(object userState)
        {
            // Running out of wait time is the normal end of an exchange, so it reports success.
            OnSendDone(true);
        }
    }
}
