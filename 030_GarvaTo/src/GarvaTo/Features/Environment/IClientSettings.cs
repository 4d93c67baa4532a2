/*
 * Holds the auth URLs, consumer key and secret, country code and low-quality sound profile;
 * SetTerritory is its only method.
 */
using Nokia.Music.Private.Commands;

namespace GarvaTo.Features.Environment
{
  public interface IClientSettings
  {
    string AuthLoginUrl { get; }

    string AuthRedirectUrl { get; }

    string ConsumerKey { get; }

    string ConsumerSecret { get; }

    void SetTerritory(string territory);

    string CountryCode { get; }

    SoundQuality LowQualityProfile { get; }
  }
}
