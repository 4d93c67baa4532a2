using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using Microsoft.Phone.Data.Linq.Mapping;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// Contains radio request data for radios started from an artist.
    /// </summary>
    public class ArtistRadioRequestData : RadioRequestData, IArtistRadioRequestData
    {
        /// <summary>
        /// Gets or sets the artist ids.
        /// </summary>
        [Association(Storage = "_artistData", ThisKey = "RadioInstanceId", OtherKey = "RadioInstanceId")]
        public IEnumerable<ArtistData> Artists 
        {
            // Filled by LINQ to SQL from ArtistData rows whose RadioInstanceId matches this
            // request's RadioInstanceId.
            get { return _artistData; }
            set
            {
                // The change is raised before Assign replaces the set's contents, so change
                // tracking sees the old value first.
                OnPropertyChanging("Artists");
                _artistData.Assign(value);
            }
        }

        /// <summary>
        /// Gets the seed parameter to use for requests.
        /// This is the pipe separated list of artists.
        /// </summary>
        public override string Seed 
        {
            // Joins artist names in set order with "|", e.g. artists A and B give "A|B"; no
            // artists give an empty string.
            get { return string.Join("|", Artists.Select(artist => artist.ArtistName)); }
        }

        /// <summary>
        /// Readonly so the association keeps one set instance; the setter replaces its contents
        /// rather than the reference.
        /// </summary>
        private readonly EntitySet<ArtistData> _artistData = new EntitySet<ArtistData>();
    }
}
