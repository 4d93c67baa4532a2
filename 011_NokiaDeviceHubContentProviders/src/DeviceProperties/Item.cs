/*
 * An external item: a description plus the ExternAction it carries.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class Item
    {
        public string Description { get; set; }

        public ExternAction ExternAction { get; set; }
    }
}
