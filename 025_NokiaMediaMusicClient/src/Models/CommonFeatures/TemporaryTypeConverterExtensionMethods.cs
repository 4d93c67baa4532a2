/*
 * Converts a Mix into a GarvaToStation. It copies the Mix's identity, flags and message, and
 * rebuilds each of its radio tracks as a RadioTrack in a new list. Fields the Mix does not carry
 * are filled with fixed values.
 */
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using System.Linq;
namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    public static class TemporaryTypeConverterExtensionMethods
    {

        public static IGarvaToStation ToGarvaToStation(this Mix station)
        {
            return new GarvaToStation
                {
                    Artwork100x100 = station.Thumb100Uri != null ? station.Thumb100Uri.AbsoluteUri : null,
                    Artwork200x200 = station.Thumb200Uri != null ? station.Thumb200Uri.AbsoluteUri : null,
                    Artwork50x50 = station.Thumb50Uri != null ? station.Thumb50Uri.AbsoluteUri : null,
                    Description = string.Empty,
                    Id = station.Id,
                    InfoUrl = station.InfoUrl,
                    IsOffline = false,
                    Name = station.Name,
                    RadioTracks = station.RadioTracks.Select(x => new RadioTrack
                        {
                            ArtistName = x.ArtistName,
                            HighQualitySource = x.HighQualitySource,
                            StandardSource = x.StandardSource,
                            Artwork = x.Thumb200Uri,
                            Duration = x.Duration.HasValue ? x.Duration.Value : 0,
                            Id = x.Id,
                            Name = x.Name,
                            ParentalAdvisory = x.ParentalAdvisory,
                            StationTrackIndex = x.StationTrackIndex,
                            ArtistId = string.Empty,
                        }).ToList(),
                    ParentalAdvisory = station.ParentalAdvisory,
                    StreamingRestricted = station.StreamingRestricted,
                    TrackCount = station.TrackCount,
                    MessageText = station.MessageText,
                };
        }
    }
}
