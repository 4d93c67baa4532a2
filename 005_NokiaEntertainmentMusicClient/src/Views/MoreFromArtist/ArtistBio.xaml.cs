/*
 * Shows the artist biography from the shared view model and scrolls it back to the top whenever
 * the artist changes. The handler is attached and removed through the base control's hooks.
 */
using Nokia.Entertainment.Music.Client.UserControls;
using Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist;
using Nokia.Entertainment.Music.Client.DependencyInjection;

namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    using Windows.Foundation;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;
    using WinRTXamlToolkit.Controls.Extensions;

    internal sealed partial class ArtistBio: MusicUserControl
    {
        public ArtistBio()
        {
            this.InitializeComponent();
            this.DataContext = ViewModel;
        }

        private MoreFromArtistViewModel ViewModel
        {
            // Not cached, so each access calls Get; the subscribe and unsubscribe pair up only if
            // it returns the same instance each time.
            get { return Kernel_MoreFromArtistViewModel.Get(); }
        }

        protected override void AttachEventHandlers()
        {
            this.ViewModel.MoreFromArtist.ArtistChanged += this.ScrollToTop;
        }

        protected override void RemoveEventHandlers()
        {
            this.ViewModel.MoreFromArtist.ArtistChanged -= this.ScrollToTop;
        }

        protected override void LoadedControl()
        {
        }

        private void ScrollToTop()
        {
            this.Biography.ScrollToVerticalOffset(0);
        }
    }
}
