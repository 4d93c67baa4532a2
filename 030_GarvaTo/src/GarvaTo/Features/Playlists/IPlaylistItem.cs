/*
 * Declares what each playlist entry exposes: track and album metadata, artwork and playback URIs,
 * seek and purchase flags, a validity check, a changeable sound quality and a JSON form for
 * saving.
 */
namespace GarvaTo.Features.Playlists
{
    using System;
    using GarvaTo.Private.Commands;
    using Newtonsoft.Json.Linq;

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
        Uri Source { get; }
        bool IsValid { get; }
        SoundQuality Quality { get; }
        void ChangeQuality(SoundQuality desiredQuality);
        JToken ToJToken();
    }
}
