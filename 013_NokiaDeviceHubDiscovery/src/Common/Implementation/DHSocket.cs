using System.Net.Sockets;

namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
    /// <summary>
    /// ISocket over a framework socket; after Close or Dispose the async calls return false without
    /// touching the socket.
    /// </summary>
    public class DHSocket : ISocket
    {
        private Socket socket;

        public DHSocket(Socket netSocket)
        {
            socket = netSocket;
        }

        public bool Closed
        {
            get;
            private set;
        }

        public int ReceiveBufferSize
        {
            get
            {
                return socket.ReceiveBufferSize;
            }
            set
            {
                socket.ReceiveBufferSize = value;
            }
        }

        public int SendBufferSize
        {
            get
            {
                return socket.SendBufferSize;
            }
            set
            {
                socket.SendBufferSize = value;
            }
        }

        /// <summary>
        /// Replaces the wrapped socket but leaves Closed as it was, so a closed wrapper stays
        /// closed.
        /// </summary>
        public void Initialize(Socket newSocket)
        {
            socket = newSocket;
        }

        /// <summary>
        /// A false return means no completion event will fire, whether closed or finished
        /// synchronously.
        /// </summary>
        public bool ReceiveFromAsync(SocketAsyncEventArgs e)
        {
            if (Closed)
            {
                return false;
            }
            return socket.ReceiveFromAsync(e);
        }

        public bool SendToAsync(SocketAsyncEventArgs e)
        {
            if (Closed)
            {
                return false;
            }
            return socket.SendToAsync(e);
        }

        public void Close()
        {
            Closed = true;
            socket.Close();
        }

        public void Dispose()
        {
            Closed = true;
            socket.Dispose();
        }
    }
}
