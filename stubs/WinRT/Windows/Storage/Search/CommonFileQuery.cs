// Stand-in for Windows.Storage.Search.CommonFileQuery (Windows Runtime).
namespace Windows.Storage.Search
{
    public enum CommonFileQuery
    {
        DefaultQuery = 0,
        OrderByName = 1,
        OrderByTitle = 2,
        OrderByMusicProperties = 3,
        OrderBySearchRank = 4,
        OrderByDate = 5,
    }
}
