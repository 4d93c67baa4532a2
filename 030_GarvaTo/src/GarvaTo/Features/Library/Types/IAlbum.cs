/*
 * Contract for an album in the library. It adds artist, thumbnail and track-count data to the
 * shared item members and lets listeners subscribe to property changes.
 */
using System.ComponentModel;

namespace GarvaTo.Features.Library.Types
{
    public interface IAlbum : ILibraryItem, INotifyPropertyChanged
    {
        string ArtistId { get; }
        string ArtistName { get; }

        string Thumb100Uri { get; }
        string Thumb200Uri { get; }
        string Thumb320Uri { get; }
        string Thumb640Uri { get; }
        int TrackCount { get; }
        int AvailableTrackCount { get; set; }
        bool VariousArtists { get; }
        string AvailableTrackCountText { get; }
        string DetailArtistId { get; }
    }
}
