/*
 * Tile generation styles: artist mix or playlist.
 */
namespace GarvaTo.Features
{
    public enum TileGeneratorStyle
    {
        ArtistMix,
        Playlist
    }
}
