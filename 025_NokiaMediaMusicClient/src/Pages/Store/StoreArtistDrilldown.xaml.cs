/*
 * Code-behind for an artist drill-down page. When the page is navigated to, it reads artistId and
 * artistName from the query string only if the view model is not yet initialised, then initialises
 * the view model and subscribes to its property changes. Navigating away unsubscribes again. After
 * the forward-in animation it builds an application bar with one pin button, which runs the view
 * model's PinToStart command. When the view model reports no similar artists, the page drops the
 * similar-artists pivot item.
 */
using Nokia.Media.MusicClient.UIControls.Transitions;
using Nokia.Utilities;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Nokia.Media.MusicClient.Pages.Store
{
    [CoverageExclude]
    public partial class StoreArtistDrilldown : StoreArtistDrilldownCore
    {
        /// <summary>
        /// These values are kept on the page instance, so a visit with an already initialised view
        /// model passes the earlier values to Initialise again.
        /// </summary>
        private string _artistId;
        private string _artistName;

        public StoreArtistDrilldown()
        {
            InitializeComponent();
        }

        protected override void AnimationsComplete(AnimationType animationType)
        {
            base.AnimationsComplete(animationType);

            // Other animation types leave the current ApplicationBar unchanged.
            if (animationType == AnimationType.NavigateForwardIn)
                BuildApplicationBar();
        }

        protected override void DoNavigateFromViewModel()
        {
            // This pairs with the subscription in DoNavigateToViewModel, so repeated visits do not
            // stack duplicate handlers.
            ViewModel.PropertyChanged -= ViewModelPropertyChanged;
            base.DoNavigateFromViewModel();
        }

        protected override void DoNavigateToViewModel()
        {
            if (!ViewModel.IsInitialised)
            {
                // TryGetValue leaves the field null when the key is absent.
                NavigationContext.QueryString.TryGetValue("artistId", out _artistId);
                NavigationContext.QueryString.TryGetValue("artistName", out _artistName);
            }

            ViewModel.Initialise(_artistId, _artistName);
            ViewModel.PropertyChanged += ViewModelPropertyChanged;

            if (NavigationMode == NavigationMode.Back)
                FavButton.Refresh();

            base.DoNavigateToViewModel();
        }

        private void BuildApplicationBar()
        {
            var pinButton = new Nokia.Utilities.Phone.Shell.InvokableApplicationBarButton(AppBarImageUri.PinButtonUri)
                {
                    Text = Translations.Resource.ApplicationButtonPin.SafeAppBarString(),
                    IsEnabled = true
                };

            pinButton.Click += PinButtonClick;

            ApplicationBar = new Microsoft.Phone.Shell.ApplicationBar { Opacity = 0.999 };
            ApplicationBar.Buttons.Add(pinButton);
        }

        private void PinButtonClick(object sender, EventArgs e)
        {
            ViewModel.PinToStart.Execute(null);
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //remove artistsPivot if there are no similar artists
            if (e.PropertyName == "SimilarArtistsNoResults")
            {
                // The Contains check means later notifications do nothing once the item has been
                // removed.
                if (ViewModel.SimilarArtistsNoResults && ArtistPivot.Items.Contains(ArtistsPivotItem))
                    ArtistPivot.Items.Remove(ArtistsPivotItem);
            }
        }
    }
}
