using System.Data.Linq.Mapping;
using Microsoft.Phone.Data.Linq.Mapping;

namespace Nokia.Media.AudioAgent.Core.Data.Types
{
    /// <summary>
    /// Two indexes serve lookups by API id alone and by API id within a territory.
    /// </summary>
    [Index(Columns = "RadioStationApiId, Territory")]
    [Index(Columns = "RadioStationApiId")]
    public class GarvaToRequestData : RadioRequestData, IGarvaToRequestData
    {
        /// <summary>
        /// Gets or sets the current track page start index.
        /// </summary>
        [Column(CanBeNull = true)]
        public int PageStartIndex
        {
            // Mapped as nullable but typed int, so a stored null cannot be read back into this
            // property.
            get { return _pageStartIndex; }
            set { SetIfChanged(ref _pageStartIndex, value, "PageStartIndex"); }
        }

        /// <summary>
        /// Gets or sets the GarvaTo API id.
        /// </summary>
        [Column(CanBeNull = true)]
        public string RadioStationApiId
        {
            get { return _radioStationApiId; }
            set { SetIfChanged(ref _radioStationApiId, value, "RadioStationApiId"); }
        }

        /// <summary>
        /// Gets the seed parameter to use for requests.
        /// </summary>
        public override string Seed
        {
            // The request seed is the API id itself, so it is null when no API id has been set.
            get { return RadioStationApiId; }
        }

        private int _pageStartIndex;
        private string _radioStationApiId;
    }
}
