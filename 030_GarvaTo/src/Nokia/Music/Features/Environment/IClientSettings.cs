/*
 * Holds the authentication login and redirect URLs, a consumer secret and a country code, with a
 * setter that takes the territory.
 */
using System;

namespace Nokia.Music.Features.Environment
{
    public interface IClientSettings
    {
        string AuthLoginUrl { get; }
        string AuthRedirectUrl { get; }

        string ConsumerSecret { get; }

        void SetTerritory(string territory);

        string CountryCode { get; }
    }
}
