/*
 * Extension methods on Mix that classify it, turn it into a station model, map a mix response to a
 * RadioError, and clone it. Type() is the pivot: ToStation, UserEventType and the media history
 * writer all branch on it, and Type() depends on ArtistSeeds.
 */
using System;
using Nokia.Music.Features.Extensions;
using System.Collections.Generic;
using System.Linq;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.MusicClient.Converters;
using Nokia.Service.Media.Types.Radio;
using Nokia.Music;
using Nokia.Utilities.Logging;
using Nokia.Music.Types;


namespace Nokia.Media.AudioAgent.Core.Models.Radio
{
    public static class MixExtensions
    {
        /// <summary>
        /// Returns only the data of ArtistName seeds. Null or empty Seeds give an empty sequence
        /// rather than throwing.
        /// </summary>
        public static IEnumerable<string> ArtistSeeds(this Nokia.Music.Types.Mix mix)
        {
            return mix.Seeds.AnySafe() == false ? 
                Enumerable.Empty<string>() : 
                    mix.Seeds.Where(s => s.Type == SeedType.ArtistName).Select(s => s.Data);
        }
        
        /// <summary>
        /// For a non-null mix, Type() returns only DynamicArtistOnly, Simple or PlayMe, so one of
        /// the three cases always assigns station before IsOffline is set. An unnamed dynamic mix
        /// is titled from its artist seed list.
        /// </summary>
        public static IRadioStation ToStation(this Mix mix)
        {
            if (mix == null)
                return null;

            IRadioStation station = null;
            switch (mix.Type())
            {
                case MusicSourceType.DynamicArtistOnly:
                    station = new CreateRadioStation(mix.ArtistSeeds())
                    {
                        Id = mix.Id,
                        Name = string.IsNullOrEmpty(mix.Name) ? ArtistListToTitleConverter.ArtistListToLocalisedString(mix.ArtistSeeds().ToList()) : mix.Name,
                        Artwork200x200 = mix.Thumb200Uri != null ? mix.Thumb200Uri.ToString() : null
                    };
                    

                    break;

                case MusicSourceType.Simple:
                    station = new GarvaToStation
                    {
                        Id = mix.Id,
                        Artwork200x200 = mix.Thumb200Uri != null ? mix.Thumb200Uri.ToString() : null,
                        Name = mix.Name,
                        TrackCount = mix.TrackCount
                    };
                    break;

                case MusicSourceType.PlayMe:
                    station = new PlayMeRadioStation
                    {
                        Id = mix.Id
                    };
                    break;
            }
            
            station.IsOffline = mix.IsOffline;

           // Null RadioTracks yields an empty list. Each product's first performer supplies
           // ArtistId, and a missing duration becomes 0.
           station.RadioTracks = (mix.RadioTracks ?? new List<Product>()).Select(p => new RadioTrack
            {
                Id = p.Id,
                Name = p.Name,
                AlbumName = p.TakenFrom != null ? p.TakenFrom.Name : null,
                StandardSource = p.StandardSource,
                HighQualitySource = p.HighQualitySource,
                ArtistId = p.Performers.AnySafe() ? p.Performers.First().Id : null,
                ArtistName = p.ArtistName,
                Artwork = p.Thumb200Uri,
                StationTrackIndex = p.StationTrackIndex,
                ParentalAdvisory = p.ParentalAdvisory,
                Duration = p.Duration.GetValueOrDefault(0),
            }).ToList();

            return station;
        }
                                
        
        /// <summary>
        /// The order of checks matters. Any artist seed makes the mix DynamicArtistOnly even when
        /// it has an id. Otherwise a non-blank id gives Simple, except an offline mix whose id is
        /// "playMeOfflineStation". For example, Id "abc" with no seeds and offline is Simple, while
        /// a null, empty or whitespace id is PlayMe.
        /// </summary>
        public static MusicSourceType Type(this Mix mix)
        {
            if (mix == null)
                return MusicSourceType.None;

            if (mix.ArtistSeeds().AnySafe())
                return MusicSourceType.DynamicArtistOnly;

            if ((string.IsNullOrWhiteSpace(mix.Id) == false) && !(mix.IsOffline && mix.Id == "playMeOfflineStation"))
            {
                return MusicSourceType.Simple;
            }
            else
            {
                return MusicSourceType.PlayMe;
            }
        }
      
        /// <summary>
        /// None maps to Mix, the same as Simple and dynamic mixes. Any type not listed stays
        /// Unknown.
        /// </summary>
        public static Nokia.Music.Types.UserEventTarget UserEventType(this Mix mix)
        {
            Nokia.Music.Types.UserEventTarget type = Nokia.Music.Types.UserEventTarget.Unknown;
            switch (mix.Type())
            {
                case MusicSourceType.Simple:
                case MusicSourceType.DynamicArtistOnly:
                    type = Nokia.Music.Types.UserEventTarget.Mix;
                    break;
                case MusicSourceType.ArtistMix:
                    type = Nokia.Music.Types.UserEventTarget.Artist;
                    break;
                case MusicSourceType.PlayMe:
                    type = Nokia.Music.Types.UserEventTarget.PlayMe;
                    break;
                case MusicSourceType.None:
                    type = Nokia.Music.Types.UserEventTarget.Mix;
                    break;
                default:
                    break;
            }
            return type;

        }

        /// <summary>
        /// Checks run in a fixed order: network-unavailable, then network-limited, then other
        /// non-API errors as ServiceUnavailable. After that, API failures are mapped by status
        /// code. For example, 504 gives NetworkUnavailable, 404 gives RadioStationNotAvailable, and
        /// a null status gives NetworkLimited. Any other code, such as 500, is logged and gives
        /// DataError. A successful response with no tracks gives NoTracks.
        /// </summary>
        public static RadioError RadioError(this Response<Mix> response)
        {
            if (!response.Succeeded)
            {
                if (response.Error is NetworkUnavailableException)
                    return Core.RadioError.NetworkUnavailable;
                else if (response.Error is NetworkLimitedException)
                    return Core.RadioError.NetworkLimited;
                else
                {
                    ApiCallFailedException ex = response.Error as ApiCallFailedException;

                    if (ex == null)
                        return Core.RadioError.ServiceUnavailable;
                    else
                    {
                        switch (ex.StatusCode)
                        {
                            case null:
                                return Core.RadioError.NetworkLimited;
                            case System.Net.HttpStatusCode.RequestTimeout:
                            case System.Net.HttpStatusCode.ServiceUnavailable:
                            case System.Net.HttpStatusCode.GatewayTimeout:
                                return Core.RadioError.NetworkUnavailable;
                            case System.Net.HttpStatusCode.BadRequest:
                                return Core.RadioError.BadRequest;
                            case System.Net.HttpStatusCode.NotFound:
                                return Core.RadioError.RadioStationNotAvailable;
                            default:
                                Logger.Error("MixExtensions", "RadioError: unknown response {0}", ex.StatusCode);
                                return Core.RadioError.DataError;
                        }
                    }
                }
            }
            else if (response.Result.RadioTracks.Any())
                return Core.RadioError.None;
            else
                return Core.RadioError.NoTracks;
        }

        /// <summary>
        /// Round-trips the mix through its own serialisation, so the copy shares no object with the
        /// original. Any data that Serialise does not write is absent from the copy.
        /// </summary>
        public static Mix Clone(this Mix mix)
        {
            return Mix.Deserialise(mix.Serialise());
        }

        /// <summary>
        /// Counts seeds of any type, not only artist seeds.
        /// </summary>
        public static bool IsDynamicMix(this Mix mix)
        {
            return mix.Seeds.AnySafe();
        }

        /// <summary>
        /// True only for a null or empty Id. A whitespace-only Id gives false here.
        /// </summary>
        public static bool IsPlayMe(this Mix mix)
        {
            return string.IsNullOrEmpty(mix.Id);
        }
    }
}
