/*
 * Adapts a System.Net.Sockets.Socket to ISocket and adds a Closed flag. Close and Dispose set the
 * flag, and both async methods check it before touching the socket. SendToAsync and
 * ReceiveFromAsync pass their result through Pending, which also reports synchronous completions
 * through the Completed event, so callers see one path for every completion.
 */
using System.Net.Sockets;

namespace Nokia.DeviceHub.Discovery.Common.Implementation
{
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
        /// Swaps the wrapped socket but leaves Closed as it was.
        /// </summary>
        public void Initialize(Socket newSocket)
        {
            socket = newSocket;
        }

        public bool ReceiveFromAsync(SocketAsyncEventArgs e)
        {
            // A closed wrapper returns false without calling the socket, and no Completed event is
            // raised for that call.
            if (Closed)
            {
                return false;
            }
            return Pending(socket.ReceiveFromAsync(e), e);
        }

        public bool SendToAsync(SocketAsyncEventArgs e)
        {
            if (Closed)
            {
                return false;
            }
            return Pending(socket.SendToAsync(e), e);
        }

        /// <summary>
        /// An operation the socket completed at once raises no Completed event; it is reported through
        /// Completed all the same (on the thread pool), so callers always get their completion.
        /// </summary>
        private static bool Pending(bool pending, SocketAsyncEventArgs e)
        {
            if (!pending)
            {
                System.Threading.ThreadPool.QueueUserWorkItem(_ => OnCompleted.Invoke(e, new object[] { e }));
            }
            // Always true here, because both outcomes now end in a Completed event.
            return true;
        }

        /// <summary>
        /// Looked up once. Invoking this protected method on the args raises their Completed event,
        /// the same way the socket does for pending operations.
        /// </summary>
        private static readonly System.Reflection.MethodInfo OnCompleted = typeof(SocketAsyncEventArgs).GetMethod(
            "OnCompleted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        public void Close()
        {
            // Set before closing, so later calls return false instead of using the closed socket.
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
