/*
 * Extends the common player with the playlist name, loaded and streaming flags, a settable loading
 * flag, the media element play state, change notification and a call that drops the playlist
 * provider.
 */
using System.ComponentModel;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playlists;
using Windows.UI.Xaml.Media;

namespace Nokia.Entertainment.Music.Client.Models.Player
{
    internal interface IPlayer : ICommonPlayer, INotifyPropertyChanged
    {
        string CurrentPlaylistName { get; }

        bool IsPlaylistLoaded { get; }

        bool IsStreamingPlaylist { get; }

        bool LoadingPlayer { get; set; }
        MediaElementState PlayState { get; }

        void ClearPlaylistProvider();
    }
}
