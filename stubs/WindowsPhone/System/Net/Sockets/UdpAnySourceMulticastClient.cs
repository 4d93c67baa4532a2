// Stand-in for System.Net.Sockets.UdpAnySourceMulticastClient (Windows Phone): receives the datagrams sent to a
// multicast group and port, over a real .NET socket. A loopback "group" (e.g. 127.0.0.1) is received as plain datagrams
// to that port (see BeginJoinGroup), so announcements sent to it on this machine are received without multicast.
using System.Threading.Tasks;

namespace System.Net.Sockets
{
    public class UdpAnySourceMulticastClient : IDisposable
    {
        private readonly IPAddress groupAddress;
        private readonly int localPort;
        private UdpClient client;

        public UdpAnySourceMulticastClient(IPAddress groupAddress, int localPort)
        {
            this.groupAddress = groupAddress;
            this.localPort = localPort;
            ReceiveBufferSize = 8192;
        }

        public int ReceiveBufferSize { get; set; }

        public IAsyncResult BeginJoinGroup(AsyncCallback callback, object state)
        {
            return Begin(Task.Run(() =>
            {
                client = new UdpClient(AddressFamily.InterNetwork);
                client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                if (IPAddress.IsLoopback(groupAddress))
                {
                    // A group member gets its copy without taking the datagrams from the other listeners (the
                    // devices answering searches on this port). Bound to any address, it receives what is sent to
                    // 127.0.0.1:port where nobody listens on that address itself; a device bound to 127.0.0.1:port
                    // still gets the searches, whichever bound first (the later of two equal binds would take them all).
                    client.Client.Bind(new IPEndPoint(IPAddress.Any, localPort));
                }
                else
                {
                    client.Client.Bind(new IPEndPoint(IPAddress.Any, localPort));
                    client.JoinMulticastGroup(groupAddress);
                }
                client.Client.ReceiveBufferSize = ReceiveBufferSize;
                return 0;
            }), callback, state);
        }

        public void EndJoinGroup(IAsyncResult result)
        {
            ((Task<object>)result).GetAwaiter().GetResult();
        }

        public IAsyncResult BeginReceiveFromGroup(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            return Begin(Task.Run(async () =>
            {
                var received = await client.ReceiveAsync().ConfigureAwait(false);
                int length = Math.Min(count, received.Buffer.Length);
                Array.Copy(received.Buffer, 0, buffer, offset, length);
                return (object)Tuple.Create(length, received.RemoteEndPoint);
            }), callback, state);
        }

        public int EndReceiveFromGroup(IAsyncResult result, out IPEndPoint source)
        {
            var value = (Tuple<int, IPEndPoint>)((Task<object>)result).GetAwaiter().GetResult();
            source = value.Item2;
            return value.Item1;
        }

        public void Dispose()
        {
            if (client != null)
            {
                client.Dispose();
                client = null;
            }
        }

        private static IAsyncResult Begin<T>(Task<T> work, AsyncCallback callback, object state)
        {
            var completion = new TaskCompletionSource<object>(state);
            work.ContinueWith(t =>
            {
                if (t.IsFaulted) completion.SetException(t.Exception.InnerExceptions);
                else if (t.IsCanceled) completion.SetCanceled();
                else completion.SetResult(t.Result);
                if (callback != null) callback(completion.Task);
            });
            return completion.Task;
        }
    }
}
