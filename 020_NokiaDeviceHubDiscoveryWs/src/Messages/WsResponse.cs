/*
 * Base for parsed responses; the constructor gives every new instance a non-null Header.
 */
namespace Nokia.DeviceHub.Discovery.Ws.Messages
{
    public abstract class WsResponse
    {
        public WsResponse()
        {
            Header = new WsResponseHeader();
        }
        public WsResponseHeader Header { get; set; }
    }
}
