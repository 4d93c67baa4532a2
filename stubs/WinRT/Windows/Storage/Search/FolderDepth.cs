// Stand-in for Windows.Storage.Search.FolderDepth (Windows Runtime).
namespace Windows.Storage.Search
{
    public enum FolderDepth
    {
        Shallow = 0,
        Deep = 1,
    }
}
