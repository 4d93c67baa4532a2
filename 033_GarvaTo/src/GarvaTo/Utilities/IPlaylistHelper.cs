using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Library.Types;

namespace GarvaTo.Utilities
{
    /// <summary>
    /// Helper object to provide common (cross-platform) playlist manipulation.
    /// </summary>
    public interface IPlaylistHelper
    {
        /// <summary>
        /// Create a bundle with a song selection in it.
        /// </summary>
        /// <param name="selection">Selection to add to the bundle.</param>
        /// <returns>A bundle representing the selection.</returns>
        MvxBundle CreatePlaylistBundle(IPlaylistSong selection);

        /// <summary>
        /// Create a bundle with a multiple song selection in it.
        /// </summary>
        /// <param name="selection">Selection to add to the bundle.</param>
        /// <returns>A bundle representing the selection.</returns>
        MvxBundle CreatePlaylistBundle(List<IPlaylistSong> selection);

        /// <summary>
        /// Gets the view model <see cref="Type"/> to display depending on the number of playlists.
        /// </summary>
        /// <returns>A view model <see cref="Type"/>.</returns>
        Type GetViewModelTypeToShow();
    }
}
