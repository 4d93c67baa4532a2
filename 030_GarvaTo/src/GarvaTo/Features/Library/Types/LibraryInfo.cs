namespace GarvaTo.Features.Library.Types
{
    /// <summary>
    /// Whose library is stored and the version (ETag) of the collection it was last synchronised to.
    /// </summary>
    public sealed class LibraryInfo : ILibraryInfo
    {
        public LibraryInfo(string userId, string eTag)
        {
            UserId = userId;
            ETag = eTag;
        }

        public string UserId { get; private set; }

        public string ETag { get; private set; }
    }
}
