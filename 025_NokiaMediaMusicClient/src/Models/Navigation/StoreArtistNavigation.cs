/*
 * Loads artist details into shared injected view models before navigating, so the biography and
 * image gallery pages find their data already set and the query string carries only the artist
 * name.
 */
using System;
using System.Collections.Generic;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Utilities.Phone.Navigation;

namespace Nokia.Media.MusicClient.Models.Navigation
{
    public class StoreArtistNavigation : IStoreArtistNavigationModel
    {
        [Inject]
        public ArtistBiographyViewModel BiographyModel { private get; set; }

        [Inject]
        public ArtistImageGalleryViewModel ImageGalleryModel { private get; set; }

        [Inject]
        public INavigationModel Navigation { get; set; }

        public void NavigateToBiography(string artistName, string biography, string wikiUrl)
        {
            BiographyModel.Biography = biography;
            BiographyModel.WikipediaUrl = wikiUrl;
            Navigation.NavigateTo("/Pages/Store/ArtistBiography.xaml?artistName={0}", artistName);
        }

        public void NavigateToImageGallery(string artistName, IList<Uri> imageUris)
        {
            // A fresh collection replaces the old one so images from an artist viewed earlier are
            // not kept. imageUris must not be null, because its Count is read below.
            ImageGalleryModel.ArtistImageList = new OptimisedObservableCollection<Uri>();

            ImageGalleryModel.ArtistImageList.AddRange(imageUris);
            ImageGalleryModel.SelectedIndex = 0;

            // Exactly one image opens straight at full size, while zero or several images open the
            // grid.
            if (imageUris.Count == 1)
            {
                Navigation.NavigateTo("/Pages/Store/ArtistImageGalleryFull.xaml?artistName={0}", artistName);
            }
            else
            {
                Navigation.NavigateTo("/Pages/Store/ArtistImageGalleryGrid.xaml?artistName={0}", artistName);
            }
        }
    }
}
