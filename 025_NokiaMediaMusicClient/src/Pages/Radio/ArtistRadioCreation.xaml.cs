/*
 * Clears the chosen artists through the view model when the page is left by back navigation; any
 * other navigation away keeps them.
 */
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Nokia.Media.MusicClient.Pages.Radio
{
    public partial class ArtistRadioCreation : ArtistRadioCreationCore
    {
        public ArtistRadioCreation()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            if (e.NavigationMode == NavigationMode.Back && this.ViewModel != null)
            {
                this.ViewModel.ClearArtistsCommand.Execute(null);
            }
        }
    }
}
