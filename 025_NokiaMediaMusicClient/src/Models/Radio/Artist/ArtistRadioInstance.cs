/*
 * Plain settable data describing an artist radio instance: its artists, artwork, name, id,
 * parental advisory flag and readiness to play, with no behaviour of its own.
 */
using System.Collections.Generic;
using Nokia.Media.MusicClient.Models.Radio.Data;

namespace Nokia.Media.MusicClient.Models.Radio.Artist
{
    public class ArtistRadioInstance : IArtistRadioInstance
    {
        public IList<string> Artists { get; set; }
        public string Artwork200x200 { get; set; }
        public bool IsReadyToPlay { get; set; }
        public string Name { get; set; }
        public bool ParentalAdvisory { get; set; }
        public string RadioInstanceId { get; set; }
    }
}
