/*
 * Lets the user add pending tracks to an existing playlist or start a new one. The list comes
 * straight from the playlister and is refreshed on each resume. The new-playlist command forwards
 * the serialized tracks to the next view model in a bundle.
 */
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Library;
using GarvaTo.Features.Notifications;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Commands;
using System.Threading.Tasks;
using GarvaTo.ViewModels.Search;

namespace GarvaTo.ViewModels.Playlists
{
    public class AddTracksChoosePlaylistViewModel : AddTracksBaseViewModel
    {
        /// <summary>
        /// Exposes Playlister.Playlists directly, so the bound list shows whatever that property
        /// holds after Refresh.
        /// </summary>
        public OptimisedObservableCollection<GarvaTo.Features.Library.Types.IPlaylist> PlaylistsList { get { return Playlister.Playlists; } }
        public override NavigationPage NavigationPageName { get { return NavigationPage.PlaylistAddTracksChoosePlaylist; } }

        public AddTracksChoosePlaylistViewModel(INotifications notifications, IPlaylister playlister)
            : base(notifications, playlister)
        {
        }

        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Refresh is called before the base hook, so playlists are reloaded on every resume
            // and not only on first show.
            Playlister.Refresh();
            return base.ResumeHookAsync(suppressNavigation);
        }

        public GarvaTo.Commands.Command AddTracksToNewPlaylist
        {
            // Each read of this property builds a new Command.
            get { return new Command(TracksIntoNewPlaylist); }
        }

        private void TracksIntoNewPlaylist()
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.AddTracksChoosePlaylist_NewPlaylist);
            MvxBundle bundle = new MvxBundle();
            // The tracks travel as one string value under the TracksToAdd key, taken from the base
            // class.
            bundle.Data.Add(new System.Collections.Generic.KeyValuePair<string, string>(TracksToAdd, TracksToAddSerialized));
            ShowViewModel<AddTracksNewPlaylistViewModel>(bundle);
        }
    }
}
