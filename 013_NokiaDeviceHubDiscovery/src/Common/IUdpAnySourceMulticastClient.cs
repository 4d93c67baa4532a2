using System.Net;

namespace Nokia.DeviceHub.Discovery.Common
{
    /// <summary>
    /// IUdpAnySourceMulticastClient interface
    /// </summary>
    public interface IUdpAnySourceMulticastClient
    {
        /// <summary>
        /// Get or set the receive buffer size.
        /// </summary>
        int ReceiveBufferSize { get; set; }
        /// <summary>
        /// Begins an asynchronous request to join the multicast group.
        /// </summary>
        /// <param name="callback">A System.AsyncCallback delegate that references the method to invoke when the operation is complete.</param>
        /// <param name="state">A user-defined object that contains information about the join operation. This object is passed to the callback delegate when the operation is complete.</param>
        /// <returns>An System.IAsyncResult that references the asynchronous request.</returns>
        System.IAsyncResult BeginJoinGroup(System.AsyncCallback callback, object state);
        /// <summary>
        /// Begins an asynchronous request to receive datagrams from the multicast group.
        /// </summary>
        /// <param name="buffer">An array of type System.Byte that acts as the buffer for received data.</param>
        /// <param name="offset">A System.Int32 that contains the zero-based position in buffer for storing received data.</param>
        /// <param name="count">A System.Int32 that contains the number of bytes to receive.</param>
        /// <param name="callback">A System.AsyncCallback delegate that references the method to invoke when the operation is complete.</param>
        /// <param name="state">A user-defined object that contains information about the receive operation. This object is passed to the callback delegate when the operation is complete.</param>
        /// <returns>An System.IAsyncResult that references the asynchronous request.</returns>
        System.IAsyncResult BeginReceiveFromGroup(byte[] buffer, int offset, int count, System.AsyncCallback callback, object state);
        /// <summary>
        /// Ends a pending asynchronous request to join the multicast group.
        /// </summary>
        /// <param name="result">An System.IAsyncResult that references the asynchronous request.</param>
        void EndJoinGroup(System.IAsyncResult result);
        /// <summary>
        /// Ends a pending asynchronous request to receive datagrams from the multicast group.
        /// </summary>
        /// <param name="result">An System.IAsyncResult that references the asynchronous request.</param>
        /// <param name="source">A System.Net.IPEndPoint that contains the source address of the received packet.</param>
        /// <returns>An System.Int32 that contains the number of bytes received.</returns>
        int EndReceiveFromGroup(System.IAsyncResult result, out System.Net.IPEndPoint source);
    }
}
