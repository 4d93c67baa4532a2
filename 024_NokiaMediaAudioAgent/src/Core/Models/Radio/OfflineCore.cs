/*
 * Stores and reads offline radio stations through an ISerialiser. Each mix is kept as a JSON token
 * under "OfflineStations/<id>", and its downloaded song batches are kept as separate files under
 * that path plus ".songs". The id is the sum of the seed hash codes, else the mix Id, else a fixed
 * fallback key. Every lookup goes through CreateStationPath, so existence checks and reads agree.
 * GetStationData loads the mix and fills its tracks from one batch. It feeds GetStation and
 * GetStationAndExpiry, and through the latter HasStationExpired, which treats a station as live
 * for 30 days after its latest download.
 */
using System;
using Nokia.Music.Features.Extensions;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music;
using Nokia.Music.Features;
using Nokia.Music.Internal;
using Nokia.Music.Types;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Core;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.AudioAgent.Core.Models.Radio
{
    public class OfflineCore : IOfflineCore
    {
        /// <summary>
        /// Suffix appended to a station path to form the folder that holds its song batch files.
        /// </summary>
        protected const string SongExtention = ".songs";

        protected Nokia.Utilities.Serialisation.ISerialiser Serialiser { get; set; }

        public OfflineCore(ISerialiser serialiser)
        {
            Serialiser = serialiser;
        }

        protected string GetMixName(Mix mix)
        {
            // Only the fallback station, the one with neither seeds nor an Id, gets the localized
            // name, and only when its name is empty. This writes to the passed mix.
            if (string.IsNullOrEmpty(mix.Name) && CreateStationId(mix) == "playMeOfflineStation")
            {
                mix.Name = Resource.PanoPlayMeButton;
            }
            return mix.Name;
        }

        /// <summary>
        /// Returns null when nothing is stored at path. The oldest flag chooses whether RadioTracks
        /// comes from the earliest or the latest downloaded batch.
        /// </summary>
        protected StationData GetStationData(string path, bool oldest = true)
        {
            // Load the data from the settings store 
            JToken obj = Serialiser.ReadJToken(path);
            if (obj != null)
            {
                Mix station = Mix.FromJTokenPrivate(obj, null);

                // Set name of mix
                station.Name = GetMixName(station);

                IList<SongData> tracks = RetrieveTracks(station);
                if (tracks.Count > 0)
                {
                    // These tracks might not be in order of ascending Date because download
                    // retries could have had their dates updated.
                    SongData firstSongdata;
                    if (oldest)
                    {
                        firstSongdata = tracks.OrderBy(s => s.DateDownloaded).First();
                    }
                    else
                    {
                        firstSongdata = tracks.OrderBy(s => s.DateDownloaded).Last();
                    }
                    // A chosen batch with no songs gives an empty track list. When no batch files
                    // exist, RadioTracks keeps whatever was deserialized.
                    station.RadioTracks = firstSongdata.Songs.AnySafe() ? firstSongdata.Songs.ToList() : new List<Product>();
                }

                return station == null ? null : new StationData
                                                    {
                                                        Station = station,
                                                        SongData = tracks
                                                    };
            }

            return null;
        }

        protected string CreateStationPath(string id)
        {
            return "OfflineStations/" + id;
        }

        protected string CreateStationPath(Mix station)
        {
            return CreateStationPath(CreateStationId(station));
        }

        public bool Exists(Mix mix, out Mix offlineMix)
        {
            // A mix already flagged offline is returned as is and only checked against storage, so
            // offlineMix is set even when this returns false.
            if(mix.IsOffline)
            {
                offlineMix = mix;
                return Exists(mix);
            }
            var id = CreateStationPath(mix);
            if (Serialiser.Exists(id))
            {
                // A clone is flagged offline so the caller's mix stays unchanged.
                offlineMix = mix.Clone();
                offlineMix.IsOffline = true;
                return true;                
            }
            offlineMix = null;
            return false;
        }

        public bool Exists(Mix mix)
        {            
            var id = CreateStationPath(mix);
            return Serialiser.Exists(id);
        }
        
        public Mix GetStation(Mix mix)
        {
            if (mix == null)
            {
                throw new ArgumentNullException("mix");
            }

            StationData stationData = GetStationData(CreateStationPath(mix), true);

            // The stored station is returned only if at least one song batch loaded; otherwise the
            // caller gets its own mix back.
            if (stationData != null && stationData.SongData.AnySafe())
            {
                return stationData.Station;
            }

            return mix;
        }

        public Tuple<Mix, DateTime> GetStationAndExpiry(Mix mix)
        {
            if (mix == null)
            {
                throw new ArgumentNullException("mix");
            }

            StationData stationData = GetStationData(CreateStationPath(mix), true);

            // A stored station with no song batches makes Last() throw InvalidOperationException
            // on the empty sequence. Example: batches downloaded 10 and 2 days ago give an expiry
            // 28 days from now.
            if (stationData != null)
            {
                // Station expires 30 days after the most recent song was downloaded
                var dateTime = stationData.SongData.Select(d => d.DateDownloaded)
                                                .OrderBy(t => t) 
                                                .Last() // Only worry about the most recent day
                                                .AddDays(30);
             
                return Tuple.Create(stationData.Station, dateTime);
            }

            // Thrown when nothing is stored for the mix; HasStationExpired relies on this type.
            throw new InvalidOperationException("Attempted to get offline mix, that didn't exist.");
        }

        public bool HasStationExpired(Mix mix)
        {
            try
            {
                var stationData = GetStationAndExpiry(mix);
                // A station is live only while now is strictly before the expiry. A missing
                // station and a station with no batches both surface as InvalidOperationException
                // and count as expired.
                if (DateTime.UtcNow < stationData.Item2)
                {
                    return false;
                }
            }
            catch (InvalidOperationException)
            {
                return true;
            }
            return true;
        }

        protected IList<SongData> RetrieveTracks(Mix station)
        {
            var path = CreateStationPath(station) + SongExtention;                    
            var songPaths = Serialiser.FilesInPath(path, "*");
            if (songPaths.AnySafe())
            {
                // Files that SongData.FromJToken turns into null are dropped, not returned as
                // gaps.
                var songData = songPaths.Select(s => Serialiser.ReadJToken(s))
                                        .Select(SongData.FromJToken)
                                        .Where(s => s != null);
                return songData.ToList();
            }

            return new List<SongData>();
        }

        protected string CreateStationId(Mix station)
        {
            if (station.Seeds.AnySafe())
            {
                // Hashes are summed as long so many int values cannot overflow, and seed order
                // does not matter: hashes 5 and -2 give "3". Invariant culture keeps the digits
                // free of locale formatting.
                return station.Seeds.Sum(s => (long)s.GetHashCode()).ToString(CultureInfo.InvariantCulture);
            }
            // A seedless mix uses its Id, or the shared fallback key when Id is null.
            return station.Id ?? "playMeOfflineStation";
        }

        public event EventHandler<Mix> StationChanged;

        protected void RaiseStationChanged(Mix mix)
        {
            // Copying to a local keeps the handler from turning null between the check and the
            // call if a subscriber detaches.
            var handler = StationChanged;
            if (handler != null)
            {
                handler(this, mix);
            }
        }

    }
}
