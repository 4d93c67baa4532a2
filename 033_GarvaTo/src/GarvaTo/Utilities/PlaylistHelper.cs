using GarvaTo.ViewModels.Search;
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Helpers;
using GarvaTo.Features.Library;
using GarvaTo.Features.Library.Types;
using GarvaTo.ViewModels.Playlists;

namespace GarvaTo.Utilities
{
    public class PlaylistHelper : IPlaylistHelper
    {
        private readonly IPlaylister _playlister;

        public PlaylistHelper(IPlaylister playlister)
        {
            _playlister = playlister;
        }

        /// <summary>
        /// Wraps one song in a list so that single and multiple selections produce the same bundle
        /// format.
        /// </summary>
        public MvxBundle CreatePlaylistBundle(IPlaylistSong selection)
        {
            if (selection == null)
                throw new InvalidOperationException("Invalid input parameter - selection can't be null or empty.");

            List<IPlaylistSong> tracks = new List<IPlaylistSong>() { selection };
            return CreatePlaylistBundle(tracks);
        }
        
        public MvxBundle CreatePlaylistBundle(List<IPlaylistSong> selection)
        {
            // An empty list is rejected as well, so the add-tracks screens never receive zero
            // tracks.
            if (selection == null || selection.Count <= 0)
                throw new InvalidOperationException("Invalid input parameter - selection can't be null or empty.");

            return GetBundleFromList("TRACKS_TO_ADD", selection);
        }

        /// <summary>
        /// The list is written under a single key as one serialised string, so the receiving view
        /// model must read that same key.
        /// </summary>
        private MvxBundle GetBundleFromList(string key, List<IPlaylistSong> selection)
        {
            // We have to cast to PlaylistSong not IPlaylistSong, otherwise SerialiseToString serialises it as an array and
            // throws an exception trying to deserialize it.
            string serialisedPlaylistSong = SerialisationHelper.SerialiseToString(selection.Cast<PlaylistSong>());
            MvxBundle bundle = new MvxBundle();
            bundle.Data.Add(new KeyValuePair<string, string>(key, serialisedPlaylistSong));
            return bundle;
        }

        /// <summary>
        /// Returns the view model to show, which is AddTracksNewPlaylistViewModel (if there are no playlists)
        /// or AddTracksChoosePlaylistViewModel otherwise.
        /// </summary>
        public Type GetViewModelTypeToShow()
        {
            // With no playlister, or with null or empty playlists, there is nothing to choose
            // from, so the new-playlist screen is shown.
            return _playlister != null && _playlister.Playlists != null && _playlister.Playlists.Any() ?
                typeof(AddTracksChoosePlaylistViewModel) : typeof(AddTracksNewPlaylistViewModel);
        }
    }
}
