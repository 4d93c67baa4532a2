/*
 * Shows an artist's pictures full-screen, one per page, with a thumbnail strip kept in sync with
 * the page. Each image in the view model's ArtistImages becomes a page-sized Image in a horizontal
 * stack inside ScreenScrollViewer. Selecting a thumbnail animates the scroll to ActualWidth times
 * its index. When a scroll settles, the index is worked out from the offset and the matching
 * thumbnail is selected. View changes within 550 ms of an animated scroll are ignored, and any
 * collection change rebuilds the stack one rebuild at a time.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.UI.Xaml.Media.Imaging;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist;
using Nokia.Music.Features.Navigation;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Shapes;
using WinRTXamlToolkit.AwaitableUI;
using WinRTXamlToolkit.Controls.Extensions;
using Image = Windows.UI.Xaml.Controls.Image;

namespace Nokia.Entertainment.Music.Client.Views.MoreFromArtist
{
    internal sealed partial class PictureGallery
    {
        /// <summary>
        /// One slot, so overlapping OnCollectionChanged calls (async void, so they can interleave
        /// at each await) rebuild the stack strictly one after another.
        /// </summary>
        private readonly SemaphoreSlim _semaphore;
        /// <summary>
        /// Restored when a second tap on the current thumbnail clears the selection.
        /// </summary>
        private int _lastSelectedIndex;
        /// <summary>
        /// Stamped when an animated scroll starts, so OnScreenScrollViewerViewChanged can ignore
        /// views settling within 550 ms of it.
        /// </summary>
        private DateTime _lastSelectionDate;

        public PictureGallery()
        {
            _semaphore = new SemaphoreSlim(1);
            InitializeComponent();

            // DataContext is always needed for binding of the main view
            DataContext = ViewModel;

            AppBarButtons.DataContext = Kernel_AppBarViewModel.Get();
        }

        protected override PictureGalleryViewModel ViewModel
        {
            get { return Kernel_PictureGalleryViewModel.Get(); }
        }

        protected override async void LoadDataForView(INavigationParameters parameters)
        {
            // Reset to a closed, empty gallery before the new artist loads, so the previous
            // artist's pictures are not shown meanwhile.
            BackButton.Visibility =
                Filmstrip.Visibility = Visibility.Collapsed;

            AppBarGallery.IsOpen = false;

            StackScreenImages.Children.Clear();

            await ViewModel.LoadArtist(parameters.TryGetId(), parameters.TryGetName());
        }

        protected override void AttachEventHandlers()
        {
            base.AttachEventHandlers();

            // Paired with the unsubscribe in RemoveEventHandlers so the page does not react to the
            // view model while detached.
            ViewModel.ArtistImages.CollectionChanged += OnCollectionChanged;
        }

        protected override void RemoveEventHandlers()
        {
            base.RemoveEventHandlers();

            ViewModel.ArtistImages.CollectionChanged -= OnCollectionChanged;
        }

        void OnImageThumbnailsTapped(object sender, TappedRoutedEventArgs tappedRoutedEventArgs)
        {
            ScrollToSelected();
        }

        void OnImageThumbnailsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items removed but none added means the selection was cleared, as when the selected
            // thumbnail is tapped again; the last index is put back only while it is still in
            // range.
            if (e.RemovedItems != null && e.RemovedItems.Any() &&
                e.AddedItems != null && !e.AddedItems.Any() &&
                ImageThumbnails.Items != null && _lastSelectedIndex < ImageThumbnails.Items.Count)
            {
                // fix of issue when focusing thumbnail by tapping it, if clicked again on the same image
                // selection wnet set to null because user clicked on the same item
                ImageThumbnails.SelectedIndex = _lastSelectedIndex;
            }
            else
            {
                // existing bug fix: after gl context loss, sometimes clicking on app bar new thumbnail doesnt scrolls,
                // so need to call scroll on selection change
                ScrollToSelected();
            }
        }

        void ScrollToSelected()
        {
            if (ImageThumbnails.SelectedIndex >= 0)
            {
                _lastSelectedIndex = ImageThumbnails.SelectedIndex;
                // The dispatched work reads SelectedIndex again when it runs, so it scrolls to the
                // selection current at that moment.
                Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
                {
                    await ScrollToSelectedCore(ImageThumbnails.SelectedIndex);
                });
            }
        }

        async Task ScrollToSelectedCore(int index)
        {
            _lastSelectionDate = ServerTime.UtcNow;
            // Each image is one page wide, so page 3 on a 480-wide view scrolls to offset 1440.
            await ScreenScrollViewer.ScrollToHorizontalOffsetWithAnimation(ActualWidth * index);
        }

        void ScreenTapped(object sender, TappedRoutedEventArgs e)
        {
            // Only opens the app bar when the filmstrip is hidden; a tap while it is visible
            // closes it.
            AppBarGallery.IsOpen = Filmstrip.Visibility != Visibility.Visible;
        }

        private async void OnScreenScrollViewerViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
            await this.WaitForLoadedAsync();

            var diff = (ServerTime.UtcNow - _lastSelectionDate);

            // Intermediate frames are skipped, and so are views right after an animated scroll, so
            // only a settled user scroll reselects.
            if (!e.IsIntermediate && diff > TimeSpan.FromMilliseconds(550))
            {
                // Offset 1000 on a 480-wide view gives Floor(2.08) = page 2; a zero width with
                // zero offset gives NaN.
                var selectedIndex = Math.Floor(ScreenScrollViewer.HorizontalOffset / ActualWidth);
                if (double.IsNaN(selectedIndex))
                {
                    selectedIndex = 0;
                }

                // Clamps to the last item; with no items this gives -1 and the handler returns
                // below.
                if (ImageThumbnails.Items != null && selectedIndex > ImageThumbnails.Items.Count - 1)
                {
                    selectedIndex = ImageThumbnails.Items.Count - 1;
                }

                if (selectedIndex < 0)
                {
                    return;
                }

                ImageThumbnails.SelectedIndex = Convert.ToInt32(selectedIndex);
                ImageThumbnails.ScrollIntoView(ImageThumbnails.Items[Convert.ToInt32(selectedIndex)]);
            }
        }

        void OnAppBarOpened(object sender, object e)
        {
            VisualStateManager.GoToState(this, "AppBarOpened", true);
        }

        void OnAppBarClosed(object sender, object e)
        {
            VisualStateManager.GoToState(this, "AppBarClosed", true);
        }

        private async void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                await _semaphore.WaitAsync();

                await StackScreenImages.WaitForLoadedAsync();

                // Any change rebuilds the whole stack from ArtistImages, each image sized to the
                // page's current dimensions.
                StackScreenImages.Children.Clear();

                foreach (var image in ViewModel.ArtistImages)
                {
                    var bitmap = new Image
                    {
                        Source = new BitmapImage(image),
                        Height = ActualHeight,
                        Width = ActualWidth
                    };
                    StackScreenImages.Children.Add(bitmap);
                }

                // After a rebuild the first image and thumbnail are shown, with no animation.
                if (StackScreenImages.Children.Count >= 1)
                {
                    ImageThumbnails.SelectedIndex = 0;
                    ScreenScrollViewer.ScrollToHorizontalOffset(0);
                }
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
