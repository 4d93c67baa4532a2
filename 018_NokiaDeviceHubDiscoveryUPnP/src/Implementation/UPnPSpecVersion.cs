/*
 * Holds a UPnP spec version as major and minor strings. ToString joins them, so 1 and 0 give
 * "1.0".
 */
namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    public class UPnPSpecVersion
    {
        public string Major { get; set; }
        public string Minor { get; set; }

        public override string ToString()
        {
        	return Major + "." + Minor;
        }
    }
}
