using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.PlayHistory
{
    /// <summary>
    /// Two recently played tracks are equal for the history page when everything it shows of them is the same
    /// (title, artist, artwork, where it played from, when).
    /// </summary>
    public sealed class RecentTrackGUIEqualityComparer : IEqualityComparer<IRecentTrack>
    {
        public bool Equals(IRecentTrack x, IRecentTrack y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            return x.EntityId == y.EntityId
                && x.Name == y.Name
                && x.ArtistName == y.ArtistName
                && x.Artwork == y.Artwork
                && x.OriginText == y.OriginText
                && x.LastPlayedDate == y.LastPlayedDate;
        }

        public int GetHashCode(IRecentTrack obj)
        {
            return obj == null ? 0 : HashCode.Combine(obj.EntityId, obj.Name, obj.ArtistName, obj.LastPlayedDate);
        }
    }
}
