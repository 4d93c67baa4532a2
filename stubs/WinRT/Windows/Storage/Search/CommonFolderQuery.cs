// Stand-in for Windows.Storage.Search.CommonFolderQuery (Windows Runtime).
namespace Windows.Storage.Search
{
    public enum CommonFolderQuery
    {
        DefaultQuery = 0,
        GroupByYear = 100,
        GroupByMonth = 101,
        GroupByArtist = 102,
        GroupByAlbum = 103,
        GroupByAlbumArtist = 104,
        GroupByComposer = 105,
        GroupByGenre = 106
    }
}
