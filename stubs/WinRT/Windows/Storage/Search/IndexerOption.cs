// Stand-in for Windows.Storage.Search.IndexerOption (Windows Runtime).
namespace Windows.Storage.Search
{
    public enum IndexerOption
    {
        UseIndexerWhenAvailable = 0,
        OnlyUseIndexer = 1,
        DoNotUseIndexer = 2,
    }
}
