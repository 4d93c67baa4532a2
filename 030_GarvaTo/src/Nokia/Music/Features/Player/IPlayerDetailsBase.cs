/*
 * Base for both IPlayerDetails and IBackgroundPlayerDetails. It holds album, artist, song and
 * genre ids and names, artwork, and duration. It tracks the play position, with its own change
 * event, and flags for loaded, play-me, streaming and parental advisory. It also carries the
 * playlist name, a VAST advert and sound quality, and Clone returns another base details object.
 */
using System;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Advertising.Vast;

namespace Nokia.Music.Features.Player
{
    public interface IPlayerDetailsBase
    {
        event EventHandler<PlayerDetailsPostionEventArgs> PlayPositionChanged;

        string AlbumId { get; }
        string AlbumName { get; }
        string ArtistId { get; }
        string ArtistName { get; }
        Uri Artwork { get; }
        TimeSpan Duration { get; }
        string GenreName { get; }
        bool IsLoaded { get; }
        bool IsPlayMe { get; }
        bool IsStreaming { get; }
        bool ParentalAdvisory { get; }
        TimeSpan PlayPosition { get; }
        string PlaylistName { get; }
        string SongId { get; }
        string SongName { get; }
        VastAd Advert { get; }
        SoundQuality Quality { get; }

        IPlayerDetailsBase Clone();
    }
}
