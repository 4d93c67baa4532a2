using System.Net;
using Nokia.DeviceHub.Common;

namespace Nokia.DeviceHub.Discovery.Common
{
    /// <summary>
    /// IUdpClient
    /// </summary>
    public interface IUdpClient
    {
        /// <summary>
        /// Send message done event
        /// </summary>
        event UdpClientDoneEventHandler SendMessageDone;

        /// <summary>
        /// Get or set maximum waiting time before send message timeout.
        /// </summary>
        int MaxWaitTime { get; set; }

        /// <summary>
        /// Get or set unicast port
        /// </summary>
        int UnicastPort { get; set; }

        /// <summary>
        /// Get or set socket object
        /// </summary>
        ISocket Socket { get; set; }

        /// <summary>
        /// Check whether the client is busy with current transaction or free for the next transaction.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Send udp message and receive response.
        /// </summary>
        /// <param name="message">Udp message</param>
        /// <param name="sendEvent">Udp SocketAsyncEventArgs</param>
        /// <param name="responseCallback">Response callback with response string, remote endpoint and user token.</param>
        /// <param name="userToken">User token object</param>
        /// <returns>True when it's sent or throw exception occurs. Otherwise, return false when the client is busy with transaction in progress.</returns>
        bool SendMessageAndWaitResponses(IUdpMessage message, ISocketAsyncEventArgs sendEvent, System.Action<string, EndPoint, object> responseCallback, object userToken = null);

        /// <summary>
        /// Close the udp client.
        /// </summary>
        void Close();
    }
}
