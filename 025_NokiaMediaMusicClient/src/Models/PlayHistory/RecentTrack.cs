using System;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.MusicClient.Translations;

namespace Nokia.Media.MusicClient.Models.PlayHistory
{
    /// <summary>
    /// A recently played track. Tracks of the phone's own collection have no entity id (and no
    /// origin); radio and store tracks carry the service's id and the station (or "Store") they
    /// were played from.
    /// </summary>
    public class RecentTrack : IRecentTrack
    {
        public RecentTrack()
        {
        }

        public RecentTrack(IRecentlyPlayedTrackData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            ArtistName = data.ArtistName;
            Artwork = data.Artwork;
            EntityId = data.EntityId;
            LastPlayedDate = data.LastPlayedDate;
            Name = data.Name;
            Origin = data.Origin;
        }

        public string ArtistName { get; set; }

        public string Artwork { get; set; }

        public string EntityId { get; set; }

        public bool IsLocalMedia
        {
            get { return string.IsNullOrEmpty(EntityId); }
        }

        public bool IsRadioTrack
        {
            get { return !IsLocalMedia; }
        }

        public DateTime LastPlayedDate { get; set; }

        public string Name { get; set; }

        public string Origin { get; set; }

        /// <summary>
        /// Gets where the track was played from, as shown: the station's name, or "My music" for
        /// the phone's own collection, or the store.
        /// </summary>
        public string OriginText
        {
            get
            {
                if (IsLocalMedia)
                {
                    return Resource.RecentlyPlayedTrackFromMyMusic;
                }

                return Origin == RecentlyPlayedTrackMetadata.StoreOrigin || string.IsNullOrEmpty(Origin)
                           ? Resource.RecentlyPlayedTrackFromStore
                           : Origin;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", ArtistName, Name);
        }
    }
}
