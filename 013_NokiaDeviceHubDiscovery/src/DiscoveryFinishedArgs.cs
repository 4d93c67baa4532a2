/*
 * Outcome of one discovery run: a success flag and a message, both fixed at construction.
 */
namespace Nokia.DeviceHub.Discovery
{
    public class DiscoveryFinishedArgs
    {
        public DiscoveryFinishedArgs(bool success, string msg)
        {
            Success = success;
            Message = msg;
        }

        public string Message
        {
            get;
            private set;
        }

        public bool Success
        {
            get;
            private set;
        }
    }
}
