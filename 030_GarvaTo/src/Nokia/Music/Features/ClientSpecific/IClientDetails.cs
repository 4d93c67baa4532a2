/*
 * Describes the running client: read-only version, identifier, user agent and client type, plus an
 * OS version and model name that can be set.
 */
using Nokia.Music.Types;

namespace Nokia.Music.Features.ClientSpecific
{
    public interface IClientDetails
    {
        string Version { get; }
        string Identifier { get; }
        string UserAgent { get; }
        UserEventClientType ClientType { get; }
        string OsVersion { get; set; }
        string ModelName { get; set; }
    }
}
