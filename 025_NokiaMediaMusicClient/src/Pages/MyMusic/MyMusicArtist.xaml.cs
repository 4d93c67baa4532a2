/*
 * Keeps an artist page's pivot and its view model in step. Pivot SelectionChanged is hooked on
 * arrival and unhooked on departure, and SelectPivotItem does the work both for user swipes and
 * for Back returns. A new visit to an artist with songs but no albums opens the Songs pivot
 * instead. Choosing About binds and loads the more-info model on first use, and reloads it after a
 * failed attempt.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Nokia.Media.MusicClient.ViewModels.MoreInfo;

namespace Nokia.Media.MusicClient.Pages.MyMusic
{
    [CoverageExclude]
    public partial class MyMusicArtist : MyMusicArtistCore
    {
        public MyMusicArtist()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            // Pairs with the subscription in OnNavigatedTo so that repeat visits don't stack
            // handlers.
            this.MyMusicArtistPivot.SelectionChanged -= this.OnPivotSelectionChanged;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            this.MyMusicArtistPivot.SelectionChanged += this.OnPivotSelectionChanged;

            // Example: on a non-Back visit, an artist with 0 albums and 5 songs gets the Songs
            // pivot.
            if (e.NavigationMode != NavigationMode.Back && this.ViewModel.Artist != null
                && this.ViewModel.Artist.Albums.Count == 0 && this.ViewModel.Artist.Songs.Count > 0)
            {
                this.MyMusicArtistPivot.SelectedIndex = 1; // Songs index
            }
            else if (e.NavigationMode == NavigationMode.Back)
            {
                // On Back, the pivot logic is run directly to restore the view model state for the
                // pivot already shown.
                this.SelectPivotItem();
            }

            if (e.NavigationMode == NavigationMode.Back)
            {
                this.FavButton.Refresh();
            }
        }

        private void OnPivotSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            this.SelectPivotItem();
        }

        /// <summary>
        /// Selects the current pivot item.
        /// </summary>
        private void SelectPivotItem()
        {
            switch (this.MyMusicArtistPivot.SelectedIndex)
            {
                case (int)MyMusicArtistPivotType.Albums:
                case (int)MyMusicArtistPivotType.Songs:
                    this.ViewModel.IsOnAboutPivot = false;
                    break;
                case (int)MyMusicArtistPivotType.About:
                    {
                        var model = this.AboutPivotItem.DataContext as IMoreInfoModel;
                        // There is no IMoreInfoModel context yet, so MoreInfo is bound first and
                        // then loaded.
                        if (model == null)
                        {
                            this.AboutPivotItem.DataContext = this.ViewModel.MoreInfo;

                            this.ViewModel.LoadMoreInfoCommand.Execute(null);
                        }
                        else if (!model.CommandSucceeded)
                        {
                            this.ViewModel.LoadMoreInfoCommand.Execute(null);
                        }

                        this.ViewModel.IsOnAboutPivot = true;
                    }

                    break;
                // Any other index leaves IsOnAboutPivot as it was.
                default:
                    break;
            }
        }
    }
}
