/*
 * Display text paired with a color string, used by Group and AppConfig.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class Label
    {
        public string Color { get; set; }

        public string Description { get; set; }
    }
}
