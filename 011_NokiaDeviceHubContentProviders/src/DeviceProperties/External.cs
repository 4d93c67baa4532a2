/*
 * Holds the Item that GetExternalItem and GetExternAction read from Config.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class External
    {
        public Item Item { get; set; }
    }
}
