/*
 * Search modes: free text, or by artist, album, song or genre.
 */
namespace Nokia.Music.Private.Types.Views
{
    public enum SearchMode
    {
        FreeText = 0,
        Artist = 1,
        Album = 2,
        Song = 3,
        Genre = 4
    }
}
