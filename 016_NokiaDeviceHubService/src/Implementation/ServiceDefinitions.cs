/*
 * Integer status codes compared with Bluetooth service results; SUCCESS and FALSE both equal zero.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    public class ServiceDefinitions
    {
        public const int TRUE = 1;
        public const int FALSE = 0;
        public const int SUCCESS = 0;
        public const int FAILURE = -1;
        public const int MFAIL = -11;
    }
}
