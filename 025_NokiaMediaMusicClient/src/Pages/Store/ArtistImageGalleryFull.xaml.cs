/*
 * Full-screen artist image gallery: on each arrival it takes the artist name from the query,
 * restores tombstoned state on back navigation, and rebuilds the application bar with a single
 * save menu item. Saving passes the pivot's selected index to the view model's SaveImageCommand,
 * so the command receives the position of the picture currently shown.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using Nokia.Media.MusicClient.ViewModels.Store;

#endregion

namespace Nokia.Media.MusicClient.Pages.Store
{
    public partial class ArtistImageGalleryFull
    {
        private const string ArtistNameKey = "artistName";

        public ArtistImageGalleryFull()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            var query = NavigationContext.QueryString;
            if (query.ContainsKey(ArtistNameKey))
            {
                ViewModel.ArtistName = query[ArtistNameKey];
            }

            if (e.NavigationMode == NavigationMode.Back)
            {
                ViewModel.RestoreFromTombstoneState();
            }

            // The bar is replaced on every arrival rather than reused, so save items and click
            // handlers do not pile up across visits.
            BuildApplicationBar();
        }

        private void BuildApplicationBar()
        {
            var saveItem = new ApplicationBarMenuItem(Translations.Resource.ImageGallerySavePicture)
            {
                IsEnabled = true
            };
            saveItem.Click += SaveItem_Click;

            ApplicationBar = new ApplicationBar()
            {
                Opacity = 0.75,
                Mode = ApplicationBarMode.Default
            };

            ApplicationBar.MenuItems.Add(saveItem);
            ApplicationBar.IsVisible = true;
        }

        private void SaveItem_Click(object sender, EventArgs e)
        {
            // The cast assumes DataContext is the gallery view model; any other type throws here.
            var viewModel = (ArtistImageGalleryViewModel) DataContext;
            viewModel.SaveImageCommand.Execute(GalleryPivot.SelectedIndex);
        }
    }
}
