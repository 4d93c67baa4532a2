/*
 * Shows inbox messages in a grid and sets a full-screen background image from the artist of the
 * first fully visible message. After navigation, the view model is bound and loads its messages.
 * Then the grid's scroll viewer is hooked, scrolled to the left edge, and the first item's image
 * is shown. Each settled scroll recomputes the first fully visible index and fetches a new image
 * only when that index changes. Removing handlers detaches the scroll hook and clears the image.
 */
using Nokia.Music.Private;
using Windows.UI.Xaml.Media.Animation;

namespace Nokia.Entertainment.Music.Client.Views.Inbox
{
    using System;
    using System.Threading.Tasks;
    using Windows.Foundation;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;
    using Windows.UI.Xaml.Navigation;
    using Windows.UI.Xaml.Media.Imaging;
    using WinRTXamlToolkit.Controls.Extensions;
    using Nokia.Entertainment.Music.Client.UserControls;
    using Nokia.Entertainment.Music.Client.ViewModels.Inbox;
    using Nokia.Entertainment.Music.Client.DependencyInjection;
    using Nokia.Music.Private.Types.Inbox;
    using Nokia.Music.Features.Navigation;

    internal sealed partial class InboxView: InboxViewTypeDef
    {
        /// <summary>
        /// Resolved from the kernel on first use of ViewModel and kept for the life of the view.
        /// </summary>
        private InboxViewModel _viewModel;
        /// <summary>
        /// Index whose image is showing; it starts at 0 to match the image set after loading, so
        /// settling back on item 0 fetches nothing.
        /// </summary>
        private int _previousIndex;
        private ScrollViewer _inboxScrollViewer;

        public InboxView()
        {
            this.InitializeComponent();
        }

        protected override InboxViewModel ViewModel
        {
            get { return this._viewModel ?? (this._viewModel = Kernel_InboxViewModel.Get()); }
        }

        private ScrollViewer InboxScrollViewer
        {
            // A null lookup is not cached, so if the template has no scroll viewer yet, the search
            // repeats on each access.
            get { return this._inboxScrollViewer ?? (this._inboxScrollViewer = this.InboxGridView.GetFirstDescendantOfType<ScrollViewer>()); }
        }

        protected override async void LoadDataForView(INavigationParameters parameters)
        {
            this.DataContext = this.ViewModel;
            await this.ViewModel.LoadData();
            // Runs only after LoadData finishes, so the grid already holds the messages that get
            // scrolled and measured.
            await this.AttachToScrollChange();
        }

        private async Task AttachToScrollChange()
        {
            if (this.InboxScrollViewer != null)
            {
                this.InboxScrollViewer.ViewChanged += this.ScrollViewerOnViewChanged;
                // Resetting to the left edge makes item 0 the visible one, matching the background
                // set next.
                this.InboxScrollViewer.ScrollToHorizontalOffset(0);
            }

            // Runs even without a scroll viewer, so the first message's image still appears.
            await this.SetBackgroundImage(0);
        }

        protected override void RemoveEventHandlers()
        {
            // If the grid's template never produced a scroll viewer, no handler was attached.
            if (this.InboxScrollViewer != null)
            {
                this.InboxScrollViewer.ViewChanged -= this.ScrollViewerOnViewChanged;
            }

            BackgroundImage.Source = null;
        }

        private async void ScrollViewerOnViewChanged(Object sender, ScrollViewerViewChangedEventArgs e)
        {
            // Frames of an ongoing scroll or inertia are skipped; only the settled position is
            // examined.
            if (e.IsIntermediate)
            {
                return;
            }

            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }

            var index = FirstVisibleItemIndex();
            // An unchanged index would fetch the same artist image again.
            if (index == this._previousIndex)
            {
                return;
            }

            this._previousIndex = index;
            await this.SetBackgroundImage(index);
        }

        /// <summary>
        /// Walks items in order and maps each realized container into scroll-viewer coordinates. It
        /// intersects those bounds with the viewport and returns the first index whose visible
        /// width, truncated to int, equals its full width. Example: a 300-wide item at x=-50 leaves
        /// 250 visible and is skipped; the next at x=250 shows all 300 and wins. Items without
        /// containers still advance the index. The result is 0 when none fit fully.
        /// </summary>
        private int FirstVisibleItemIndex()
        {
            var index = 0;
            if (this.InboxGridView.Items != null)
            {
                foreach (var item in this.InboxGridView.Items)
                {
                    var container = this.InboxGridView.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
                    if (container != null)
                    {
                        var transformToVisual = container.TransformToVisual(this.InboxScrollViewer);
                        var containerBounds = transformToVisual.TransformBounds(new Rect(new Point(0, 0), container.RenderSize));
                        var intersection = new Rect(new Point(0, 0), this.InboxScrollViewer.RenderSize);

                        intersection.Intersect(containerBounds);

                        if ((int)container.ActualWidth == (int)intersection.Width)
                        {
                            return index;
                        }
                    }
                    index++;
                }
            }
            return 0;
        }

        private async Task SetBackgroundImage(int index)
        {
            // An index past the end does nothing and leaves the current background.
            if (this.InboxGridView.Items != null && this.InboxGridView.Items.Count > index)
            {
                var inboxItem = (InboxMessage)this.InboxGridView.Items[index];
                if (inboxItem != null)
                {
                    var artistGuid = inboxItem.Source.Id;
                    var artistName = inboxItem.Source.Name;
                    // A null URL keeps the previous background instead of blanking it.
                    var url = await this.ViewModel.ArtistImageProvider.GetFullScreenArtistImage(artistGuid, artistName);
                    if (url != null)
                    {
                        this.BackgroundImage.Source = new BitmapImage(url);
                    }
                }
            }
        }

        private void OnInboxItemClick(object sender, ItemClickEventArgs e)
        {
            // The clicked message goes to the view model's command unchanged.
            this.ViewModel.InboxItemSelectedCommand.Execute(e.ClickedItem);
        }
    }
}
