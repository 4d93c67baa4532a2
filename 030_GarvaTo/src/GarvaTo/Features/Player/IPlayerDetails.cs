/*
 * Snapshot of what the player is doing: the current track's metadata and artwork, next-track
 * artwork, position, duration, levels, BPM, advert, quality, skip allowance and error state. It
 * has change events and offers ways to copy or serialise it.
 */
using System;
using System.ComponentModel;
using Nokia.Music.Private.Types.Advertising.Vast;
using Nokia.Music.Types;
using Nokia.Music.Private.Commands;

namespace GarvaTo.Features.Player
{
    public interface IPlayerDetails : INotifyPropertyChanged
    {
        /// <summary>
        /// Changed passes the whole details object, alongside the inherited INotifyPropertyChanged
        /// event for single properties.
        /// </summary>
        event Action<IPlayerDetails> Changed;
        event Action<Uri> NextTrackArtworkUpdated;
        event Action AutomaticallySwappedToOfflineMix;
        string ErrorCode { get; }
        bool HasNext { get; }
        ErrorState ErrorState { get; }
        PlayerState PlayerState { get; }
        bool IsSkipforwardRestricted { get; }
        bool IsSkipbackEnabled { get; }
        int AllowedSkips { get; }
        int SkipsRemaining { get; }
        string PlaySessionId { get; }
        event EventHandler<PlayerDetailsPositionEventArgs> PlayPositionChanged;
        string AlbumId { get; }
        string AlbumName { get; }
        string ArtistId { get; }
        string ArtistName { get; }
        Uri Artwork { get; }
        Uri ArtworkForNextTrack { get; }
        TimeSpan Duration { get; }
        string GenreName { get; }
        bool IsLoaded { get; }
        bool IsPlayMe { get; }
        bool IsStreaming { get; }
        bool ParentalAdvisory { get; }
        TimeSpan PlayPosition { get; }
        string PlaylistName { get; }
        bool IsPreReleaseContent { get; }
        string SongId { get; }
        string SongName { get; }
        /// <summary>
        /// Level1 to Level3 are floats, and no range is fixed here.
        /// </summary>
        float Level1 { get; }
        float Level2 { get; }
        float Level3 { get; }
        int Bpm { get; }
        VastAd Advert { get; }
        Product Product { get; }
        SoundQuality Quality { get; }
        /// <summary>
        /// Clone returns another IPlayerDetails and Serialise returns a string, giving two ways to
        /// copy the state.
        /// </summary>
        IPlayerDetails Clone();
        string Serialise();
    }
}
