/*
 * Read-only settings for an analytics collector, exposing only its key.
 */
namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    public interface INokiaAnalyticsCollectorSettings
    {
        string Key { get; }
    }
}
