/*
 * Identifies a property's handle by UUid and protocol strings.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class Handle
    {
        public string UUid { get; set; }

        public string Protocol { get; set; }
    }
}
