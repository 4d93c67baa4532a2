/*
 * Read-only settings that hold a service id and a consumer key and secret.
 */
namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    public interface INokiaOpeAddCardSettings
    {
        string ServiceId { get; }
        string ConsumerKey { get; }
        string ConsumerSecret { get; }
    }
}
