/*
 * Read-only client settings: client id, country and language, and the plain and secure API base
 * addresses.
 */
namespace Nokia.Music.Internal
{
    public interface IMusicClientSettings
    {
        string ClientId { get; }
        string CountryCode { get; }
        bool CountryCodeBasedOnRegionInfo { get; }
        string Language { get; }
        string ApiBaseUrl { get; }
        string SecureApiBaseUrl { get; }
    }
}
