/*
 * Contract for an artist in the library. It exposes thumbnails both as separate sizes and as one
 * set, a settable track count, and change notification.
 */
using System.ComponentModel;
using Nokia.Music.Types;

namespace GarvaTo.Features.Library.Types
{
    public interface IArtist : ILibraryItem, INotifyPropertyChanged
    {
        string Thumb100Uri { get; }
        string Thumb200Uri { get; }
        string Thumb320Uri { get; }
        string Thumb640Uri { get; }
        ThumbnailSet ThumbnailSet { get; }
        int TrackCount { get; set; }
    }
}
