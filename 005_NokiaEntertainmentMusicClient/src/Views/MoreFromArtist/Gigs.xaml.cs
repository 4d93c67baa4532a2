/*
 * Lists the artist's gigs from the shared view model and scrolls the list back to the top whenever
 * the gig collection changes. The subscription follows the base control's attach and remove hooks.
 */
namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    using System.Collections.Specialized;
    using Windows.Foundation;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;
    using WinRTXamlToolkit.Controls.Extensions;
    using Client.UserControls;
    using ViewModels.MoreFromArtist;
    using Client.DependencyInjection;


    internal sealed partial class Gigs : MusicUserControl
    {
        public Gigs()
        {
            this.InitializeComponent();
            this.DataContext = ViewModel;
        }

        private MoreFromArtistViewModel ViewModel
        {
            get { return Kernel_MoreFromArtistViewModel.Get(); }
        }

        protected override void AttachEventHandlers()
        {
            // Any change to the collection, whether add, remove or reset, triggers the scroll, so
            // items added one at a time scroll once per item.
            this.ViewModel.Gigs.CollectionChanged += this.ScrollToTop;
        }

        protected override void RemoveEventHandlers()
        {
            this.ViewModel.Gigs.CollectionChanged -= this.ScrollToTop;
        }

        protected override void LoadedControl()
        {
        }

        private void ScrollToTop(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Looked up on each change rather than cached; if the list's template has not produced
            // a scroll viewer yet, nothing is scrolled.
            var gigsScrollViewer = this.GigList.GetFirstDescendantOfType<ScrollViewer>();
            if (gigsScrollViewer != null)
            {
                gigsScrollViewer.ScrollToVerticalOffset(0);
            }
        }
    }
}
