/*
 * Holds two description strings, for the accessory-not-connected text and the restart text.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class AccessoryInfoLabel
    {
        public string AccNotConnectedDescription { get; set; }

        public string RestartTextDescription { get; set; }
    }
}
