/*
 * One track entry for playback. It holds a store id, names, artist and album links, artwork for
 * this and the next track, a source URI, streaming and validity flags, sound quality, and a JSON
 * form.
 */
using System;
using Newtonsoft.Json.Linq;
using Nokia.Music.Private.Commands;

namespace GarvaTo.Features.Playlists.Types
{
    public interface IPlaylistItem
    {
        string StoreId { get; }
        string Name { get; }
        string ArtistId { get; }
        string ArtistName { get; }
        string AlbumId { get; }
        string GenreName { get; }
        string AlbumName { get; }
        bool ParentalAdvisory { get; }
        bool CanSeek { get; }
        bool CanPurchase { get; }
        Uri Artwork { get; }
        Uri NextArtwork { get; set; }
        Uri Source { get; }
        bool IsStreaming { get; }
        bool IsValid { get; }
        SoundQuality Quality { get; }
        /// <summary>
        /// Quality has no setter, and ChangeQuality takes the desired quality.
        /// </summary>
        void ChangeQuality(SoundQuality desiredQuality);
        JToken ToJToken();
    }
}
