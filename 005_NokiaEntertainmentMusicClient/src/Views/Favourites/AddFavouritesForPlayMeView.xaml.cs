/*
 * A page that binds its XAML to the favourites view model obtained from the kernel, and clears
 * that view model's details when navigation away from the page begins.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.ViewModels.Favourites;

namespace Nokia.Entertainment.Music.Client.Views.Favourites
{
    internal sealed partial class AddFavouritesForPlayMeForPlayMeView : AddFavouritesForPlayMeViewTypeDef
    {
        public AddFavouritesForPlayMeForPlayMeView()
        {
            InitializeComponent();

            // Set after InitializeComponent so the bindings declared in the XAML resolve against
            // the view model.
            DataContext = ViewModel;
        }


        protected override AddFavouritesForPlayMeViewModel ViewModel
        {
            get
            {
                return Kernel_AddFavouritesForPlayMeViewModel.Get();
            }
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);

            // Runs after the base handler, so details from this visit are not shown on a later
            // visit.
            ViewModel.ClearDetails();
        }
    }
}
