/*
 * Wraps the Config node that DeviceConfigurationExtensions reaches through DeviceConfiguration.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class Capabilities
    {
        public Config Config { get; set; }
    }
}
