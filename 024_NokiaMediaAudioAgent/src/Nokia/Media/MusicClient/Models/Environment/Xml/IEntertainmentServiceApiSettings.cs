/*
 * Read-only settings for an entertainment service API: an access token plus a public and a secure
 * public domain.
 */
using System;
namespace Nokia.Media.MusicClient.Models.Environment.Xml
{
    public interface IEntertainmentServiceApiSettings
    {
        string AccessToken { get; }

        string EntertainmentDomainPublic { get; }

        string EntertainmentDomainSecurePublic { get; }
    }
}
