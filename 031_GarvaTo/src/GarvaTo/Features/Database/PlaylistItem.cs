/*
 * Links a playlist to one entity by id, with a visibility flag; because the key is an
 * auto-increment integer, the same entity can appear in a playlist more than once.
 */
using SQLite.Net.Attributes;

namespace GarvaTo.Features.Database
{
    public class PlaylistItem
    {
        [AutoIncrement, PrimaryKey]
        public int DatabaseId { get; set; }

        public string PlaylistId { get; set; }

        public string EntityId { get; set; }

        public bool IsVisible { get; set; } = true;


        #region Mapping Methods
        /// <summary>
        /// DatabaseId stays 0 here, for the database to assign on insert.
        /// </summary>
        public static PlaylistItem FromExternalType(Library.Types.IPlaylistSong song, string playlistId)
        {
            return new PlaylistItem
            {
                PlaylistId = playlistId,
                EntityId = song.Id,
                IsVisible = song.IsVisible
            };
        }
        #endregion
    }
}
