using System.Collections.Generic;
using System.Net;

namespace Nokia.DeviceHub.Discovery.UPnP.Implementation
{
    /// <summary>
    /// A UPnP root device as its description document and its M-SEARCH reply describe it.
    /// </summary>
    public class UPnPDevice
    {
        public UPnPDevice()
        {
            Services = new List<UPnPService>();
        }

        public IPEndPoint DeviceIPEndPoint { get; set; }
        public IMSearchResponse MSearchResponse { get; set; }
        public UPnPSpecVersion SpecVersion { get; set; }
        public string DeviceType { get; set; }
        public string FriendlyName { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerURL { get; set; }
        public string ModelDescription { get; set; }
        public string ModelName { get; set; }
        public string ModelNumber { get; set; }
        public string ModelURL { get; set; }
        public string UDN { get; set; }
        public string UPC { get; set; }
        public List<UPnPService> Services { get; set; }
    }
}
