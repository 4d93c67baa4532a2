/*
 * Root of a device configuration tree: identifier strings plus the Capabilities and Info read by
 * DeviceConfigurationExtensions.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class DeviceConfiguration
    {
        public string Pid { get; set; }

        public string Protocol { get; set; }

        public Capabilities Capabilities { get; set; }

        public Info Info { get; set; }
    }
}
