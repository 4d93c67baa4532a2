/*
 * Holds the Label of the app picker that Config exposes as AppPicker.
 */
namespace Nokia.DeviceHub.ContentProviders.DeviceProperties
{
    public class AppConfig
    {
        public Label Label { get; set; }
    }
}
