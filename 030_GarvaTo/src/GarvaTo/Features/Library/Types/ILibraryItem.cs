/*
 * Members shared by library albums, artists and songs. Name is the only read-only one.
 */
using Nokia.Music.Types;

namespace GarvaTo.Features.Library.Types
{
    public interface ILibraryItem
    {
        string Id { get; set; }
        string Name { get; }
        bool IsAvailable { get; set; }
        bool IsPlaying { get; set; }
        string SortName { get; set; }
    }
}
