/*
 * Declares the like and dislike state with Up and Down actions, events that carry the item and
 * play position, and the PlayPositionDelegate type that the player shares.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Playlists;

namespace Nokia.Music.Features.Player
{
    public interface IThumbs
    {
        ThumbState ThumbState { get; }

        event PlayPositionDelegate Liked;

        event PlayPositionDelegate Unliked;

        event PlayPositionDelegate Disliked;

        event PlayPositionDelegate Undisliked;

        Task Up();

        Task Down();
    }

    public delegate void PlayPositionDelegate(IPlaylistItem playlistItem, TimeSpan time);
}
