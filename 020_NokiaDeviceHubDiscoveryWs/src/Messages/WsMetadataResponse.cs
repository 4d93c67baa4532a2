/*
 * Holds the fields parsed from a device's get-metadata reply. WsDeviceBuilder uses Name for the
 * device's names, hashes RawName, and copies the non-blank manufacturer and model fields into
 * capability properties.
 */
namespace Nokia.DeviceHub.Discovery.Ws.Messages
{
    public class WsMetadataResponse : WsResponse
    {
        public string Name { get; set; }
        public string RawName { get; set; }
        public string Workgroup { get; set; }
        public string WorkgroupType { get; set; }
        public string EndpointReferenceAddress { get; set; }

        public string DeviceGategory { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerUrl { get; set; }
        public string ModelName { get; set; }
        public string ModelNumber { get; set; }
        public string ModelUrl { get; set; }
        public string PresentationUrl { get; set; }
    }
}
