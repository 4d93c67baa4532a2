/*
 * Pairs a user id with an ETag string for library data.
 */
using Nokia.Music.Types;

namespace GarvaTo.Features.Library.Types
{
    public interface ILibraryInfo
    {
        string UserId { get; }
        string ETag { get; }
    }
}
