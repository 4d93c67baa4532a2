using System;
using System.Xml.Serialization;

namespace Nokia.Entertainment.Music.Client.Models.Environment.Xml
{
    internal interface IEntertainmentServiceApiSettings
    {
        String AccessToken { get; }
        String EntertainmentDomainPublic { get; }
        String EntertainmentDomainSecurePublic { get; }
        String Preview { get; }
    }
}
