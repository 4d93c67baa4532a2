/*
 * Compares the artist names on two playlist items, ignoring case and culture.
 */
using Nokia.Music.Features.Playlists;
using System;

namespace Nokia.Entertainment.Music.Client.Models.Player
{
    internal static class PlaylistItemExtensions
    {
        public static bool ArtistNameEquals(this IPlaylistItem thisPlaylistItem, IPlaylistItem otherPlaylistItem)
        {
            // Returns false if either item is null, but two items whose artist names are both null
            // count as equal.
            return thisPlaylistItem != null && otherPlaylistItem != null &&
                                string.Equals(thisPlaylistItem.ArtistName, otherPlaylistItem.ArtistName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
