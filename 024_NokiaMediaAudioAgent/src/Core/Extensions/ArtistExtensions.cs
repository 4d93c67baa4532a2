using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.Logging;

namespace Nokia.Media.AudioAgent.Core.Extensions
{
    public static class ArtistExtensions
    {
        public static IEnumerable<string> ArtistsFromId(this CreateRadioStation artistStation)
        {
            return artistStation.Id.ArtistsFromId();
        }

        public static IEnumerable<string> ArtistsFromId(this string stationId)
        {
            try
            {
                var ids = JsonConvert.DeserializeObject<List<string>>(stationId);
                return ids;
            }
            catch (Exception e)
            {
                Logger.Error(null, "Invalid Id {0} passed to ArtistsFromId. Message: {1}", stationId, e.Message);
#if DEBUG
                System.Diagnostics.Debugger.Break();
#endif
                return Enumerable.Empty<string>();
            }
        }

        public static String ToCombinedString(this SeedCollection artists)
        {
            if (artists != null)
            {
                var jArtists = new JArray();

                foreach (var seed in artists)
                {
                    jArtists.Add(seed.Data);
                }
                return jArtists.ToString(Formatting.None);
            }
            return null;
        }
    }
}
