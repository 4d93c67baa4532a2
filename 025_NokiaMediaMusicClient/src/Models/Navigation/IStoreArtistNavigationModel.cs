/*
 * Declares navigation from a store artist either to a biography page, with its text and wiki URL,
 * or to a gallery of image URIs.
 */
using Nokia.Utilities.Phone.Navigation;
using System;
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.Navigation
{
    public interface IStoreArtistNavigationModel
    {
        INavigationModel Navigation { get; }
        void NavigateToBiography(string artistName, string biography, string wikiUrl);
        void NavigateToImageGallery(string artistName, IList<Uri> imageUris);
    }
}
