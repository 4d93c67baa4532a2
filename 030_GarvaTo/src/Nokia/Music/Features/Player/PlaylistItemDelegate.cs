/*
 * Handler signature that passes the previous and the new playlist item.
 */
using Nokia.Music.Features.Playlists;

namespace Nokia.Music.Features.Player
{
    public delegate void PlaylistItemDelegate(IPlaylistItem oldPlaylistItem, IPlaylistItem playlistItem);
}
