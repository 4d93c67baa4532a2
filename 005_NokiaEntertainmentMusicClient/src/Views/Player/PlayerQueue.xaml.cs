/*
 * Shows the play queue in a popup, using a queue view model fetched in the constructor as the
 * DataContext. Clicking an item asks the view model to play it by its position in the list.
 * Opening the popup runs the overlay storyboard, sizes the queue to its parent and scrolls to the
 * playing item, and closing it clears the ShowPlayerQueue flag.
 */
using System;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.UserControls;
using Nokia.Entertainment.Music.Client.ViewModels.MyMusic;
using Nokia.Music.Features.Playlists;

namespace Nokia.Entertainment.Music.Client.Views.Player
{
    internal sealed partial class PlayerQueue : MusicUserControl
    {
        private readonly MyMusicQueueViewModel _viewModel;
        public PlayerQueue()
        {
            InitializeComponent();
            _viewModel = Kernel_MyMusicQueueViewModel
                .Get(); 
            DataContext = _viewModel;
        }

        protected override void AttachEventHandlers()
        {
        }

        protected override void RemoveEventHandlers()
        {
        }

        protected override void LoadedControl()
        {
        }

        private void QueueItemClick(object sender, ItemClickEventArgs e)
        {
            var playQueueItem = e.ClickedItem as IPlaylistItem;

            if (playQueueItem != null)
            {
                var items = Queue.Items;
                if (items != null)
                {
                    // PlayQueueItem gets the item's position in the Queue list, not the item
                    // itself.
                    var index = items.IndexOf(playQueueItem);
                    _viewModel.PlayQueueItem(index);
                }
            }
        }

        private void QueuePopup_OnClosed(object sender, object e)
        {
            // Keeps the view model's flag false after the popup closes, however it was closed.
            _viewModel.ShowPlayerQueue = false;
            HideOverlay.Begin();
        }

        private void QueuePopup_OnOpened(object sender, object e)
        {
            ShowOverlay.Begin();
            var parent = this.Parent as FrameworkElement;
            if (parent != null)
            {
                // The parent's height is read once per opening, so later resizes are not followed
                // while the popup stays open.
                QueueGrid.Height = parent.ActualHeight;
            }

            if (_viewModel.MyMusicQueue.Items.Any())
            {
                // Only the first item marked IsPlaying is scrolled to, and if none is marked the
                // list keeps its scroll position.
                var playingItem = _viewModel.MyMusicQueue.Items.FirstOrDefault(a => a.IsPlaying);

                if (playingItem != null)
                {
                    Queue.ScrollIntoView(playingItem);
                }
            }
        }
    }
}
