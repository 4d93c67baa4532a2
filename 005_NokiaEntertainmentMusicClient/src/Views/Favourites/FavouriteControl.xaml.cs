/*
 * A user control whose toggle button adds or removes a favourite artist through a view model from
 * the kernel, then shows a flyout below the button confirming the change. The button's checked
 * state follows the view model's IsFavourited value through PropertyChanged, and the view model is
 * initialised when the control loads.
 */
using System.ComponentModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Nokia.Entertainment.Music.Client.DependencyInjection;
// ReSharper disable InconsistentNaming
using Nokia.Entertainment.Music.Client.UserControls;
using Nokia.Entertainment.Music.Client.ViewModels.Favourites;

namespace Nokia.Entertainment.Music.Client.Views.Favourites
{
    internal sealed partial class FavouriteControl : MusicUserControl
    {
        public FavouriteControl()
        {
            InitializeComponent();
            // Leaves the toggle indeterminate until the view model reports IsFavourited.
            FavouriteButton.IsChecked = null;
            DataContext = ViewModel;
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
        }

        protected override void AttachEventHandlers()
        {
        }

        protected override void RemoveEventHandlers()
        {
        }

        protected async override void LoadedControl()
        {
            await ViewModel.InitialiseAsync();
        }

        private FavouriteControlViewModel ViewModel
        {
            get
            {
                return Kernel_FavouriteControlViewModel.Get();
            }
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The literal must match the view model's property name exactly, or the button stops
            // updating.
            if (args.PropertyName == "IsFavourited")
            {
                FavouriteButton.IsChecked = ViewModel.IsFavourited;
            }
        }

        private void FavouriteButtonClicked(object sender, RoutedEventArgs e)
        {
            var clickedButton = sender as ToggleButton;
            if (clickedButton != null)
            {
                Flyout flyout;
                // A ToggleButton flips its state before Click fires, so IsChecked is the new
                // state: true adds the artist, while false or null removes it.
                if (clickedButton.IsChecked != null && clickedButton.IsChecked.Value)
                {
                    flyout = new FavouriteArtistAdded();
                    ViewModel.AddFavouriteArtistCommand.Execute(null);
                }
                else
                {
                    flyout = new FavouriteArtistRemoved();
                    ViewModel.RemoveFavouriteArtistCommand.Execute(null);
                }

                ShowFlyout(flyout);
            }
        }

        private void ShowFlyout(Flyout flyout)
        {
            // Places the confirmation flyout below the button it is shown at.
            flyout.Placement = FlyoutPlacementMode.Bottom;
            flyout.ShowAt(FavouriteButton);
        }
    }
}
