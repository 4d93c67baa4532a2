using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Library.Types;

namespace GarvaTo
{
/// <summary>
/// This interface is implemented by the PlaylistTracklistItem and its derived classes. 
/// It exposes the set of properties that define items in a playlist and that control the behaviour of the 
/// playlist reordering tool
/// </summary>
    public interface IDragableListItem
    {
        IPlaylistSong Song { get; set; }

        /// <summary>
        /// Position and IsVisible are the values the playlist reordering tool reads and updates
        /// while items are dragged.
        /// </summary>
        int Position { get; set; }

        bool IsVisible { get; set; }

        IMvxCommand DeleteTrackClickCommand { get; }
    }
}
