/*
 * Read-only account settings: environment, consumer key and secret, realm, support URL and service
 * id.
 */
namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    public interface INokiaAccountSettings
    {
        string Environment { get; }
        string ConsumerKey { get; }
        string ConsumerSecret { get; }
        string Realm { get; }
        string SupportUrl { get; }
        string NoaServiceId { get; }
    }
}
