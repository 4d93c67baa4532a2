/*
 * Backs the app bar. It exposes commands that act on the global selection (play, queue, pin,
 * unpin, take offline, refresh, delete, deselect) and on the player's current item (now playing,
 * purchase, lyrics). Whether each command is enabled comes from the injected selection manager and
 * player. When the selection changes, the handler opens or closes the bar from the selected count,
 * re-evaluates the selection commands on the UI thread and rebuilds the labels. The injected
 * setters subscribe to events, so the selection manager, player and visibility object must be set
 * before their events fire or any CanExecute check runs.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Store;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.ViewModels.Lyrics;
using Nokia.Entertainment.Music.Client.PubSub;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
using Nokia.Music.Features.Platform;
using Nokia.Entertainment.Music.Client.Models.Radio;

namespace Nokia.Entertainment.Music.Client.ViewModels
{
    internal sealed class AppBarViewModel : ViewModelBase
    {
        public AppBarViewModel(IDispatcher dispatcher, IUserEntitlements userEntitlements)
            : base(dispatcher)
        {
            // The offline, refresh and pin commands pair their action and CanExecute predicate
            // with an entitlement check and UserEntitlmentFailure. For the offline and refresh
            // commands the check is an offline limit above zero. The other commands are plain
            // DelegateCommands, and ShowLyricsCommand has no CanExecute predicate at all.
            TakeStationOfflineCommand = new EntitlementDelegateCommand(OnTakeStationOfflineCommand, () => userEntitlements.OfflineLimit > 0, UserEntitlmentFailure, CanTakeStationOfflineCommand);
            RefreshOfflineCommand = new EntitlementDelegateCommand(OnRefreshOfflineCommand, () => userEntitlements.OfflineLimit > 0, UserEntitlmentFailure, CanRefreshOfflineCommand);
            DeleteOfflineCommand = new DelegateCommand(OnDeleteOfflineCommand, CanDeleteOfflineCommand);
            DeselectAllCommand = new DelegateCommand(OnDeselectAllCommand, CanDeselectCommand);
            NowPlayingCommand = new DelegateCommand(OnNowPlayingCommand, CanNowPlaying);
            PlaySelectedCommand = new DelegateCommand(OnPlaySelectedCommand, CanPlaySelectedCommand);
            AddToQueueCommand = new DelegateCommand(OnAddToQueueCommand, CanQueueSelectedCommand);
            PurchaseTrackCommand = new DelegateCommand(OnPurchaseTrackCommand, CanPurchaseTrackCommand);
            ShowLyricsCommand = new DelegateCommand(OnShowLyricsCommand);

            // Pinning and unpinning are gated by the GarvaTo entitlement, separate from the
            // offline limit used by the offline commands.
            PinCommand = new EntitlementDelegateCommand(OnPin, () => userEntitlements.GarvaTo, UserEntitlmentFailure, CanPin);
            UnPinCommand = new EntitlementDelegateCommand(OnUnPin, () => userEntitlements.GarvaTo, UserEntitlmentFailure, CanUnPin);
        }

        [Inject]
        public IGlobalSelectionManager GlobalSelectionManager
        {
            private get
            {
                return _globalSelectionManager;
            }

            // Injection wires SelectionChanged to the handler that refreshes command state and
            // labels. The getter is private, so only this class reads the manager.
            set
            {
                _globalSelectionManager = value;
                _globalSelectionManager.SelectionChanged += OnGlobalSelectionManagerSelectionChanged;
            }
        }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public LyricsViewModel LyricsViewModel { get; set; }

        [Inject]
        public IPlayer Player
        {
            get
            {
                return _player;
            }

            // Events are subscribed only for a non-null player. CanNowPlaying,
            // CanPurchaseTrackCommand and the purchase handler read Player directly, so they need
            // it set.
            set
            {
                _player = value;

                if (value != null)
                {
                    _player.PlaylistItemChanged += OnPlaylistItemChanged;
                    _player.PlaylistChanged += OnPlaylistChanged;
                }
            }
        }

        [Inject]
        public IAppBarVisibility AppBarVisibility
        {
            private get
            {
                return _appBarVisibility;
            }

            set
            {
                _appBarVisibility = value;

                if (value != null)
                {
                    // Routes outside visibility changes through AppBarOpen so that bindings get
                    // the AppBarOpen change notification. The setter writes the same value back to
                    // Visible.
                    _appBarVisibility.VisiblityChanged += () => AppBarOpen = _appBarVisibility.Visible;
                }
            }
        }

        [Inject]
        public IEventAggregator EventAggregator { private get; set; }

        /// <summary>
        /// Label for the clear-selection button. It starts empty and is rebuilt on each selection
        /// change.
        /// </summary>
        public string SelectionText
        {
            get
            {
                return _selectionText;
            }

            private set
            {
                SetProperty(ref _selectionText, value);
            }
        }

        public string PlaySelectionText
        {
            get
            {
                return _playSelectionText;
            }

            private set
            {
                SetProperty(ref _playSelectionText, value);
            }
        }

        public ICommand TakeStationOfflineCommand { get; private set; }

        public ICommand RefreshOfflineCommand { get; private set; }

        public ICommand DeleteOfflineCommand { get; private set; }

        public ICommand DeselectAllCommand { get; private set; }

        public ICommand NowPlayingCommand { get; private set; }

        public ICommand PlaySelectedCommand { get; private set; }

        public ICommand AddToQueueCommand { get; private set; }

        public ICommand PinCommand { get; private set; }

        public ICommand UnPinCommand { get; private set; }

        public ICommand PurchaseTrackCommand { get; private set; }

        public ICommand ShowLyricsCommand { get; private set; }

        /// <summary>
        /// Has no backing field and reads and writes the injected visibility object. The setter
        /// raises the notification even when the value is unchanged.
        /// </summary>
        public bool AppBarOpen
        {
            get
            {
                return AppBarVisibility.Visible;
            }

            set
            {
                AppBarVisibility.Visible = value;
                OnPropertyChanged("AppBarOpen");
            }
        }

        private bool CanPlaySelectedCommand()
        {
            return GlobalSelectionManager.CanPlaySelected;
        }

        private async void OnPlaySelectedCommand()
        {
            await GlobalSelectionManager.PlaySelectionAsync();
        }

        private bool CanQueueSelectedCommand()
        {
            return GlobalSelectionManager.CanQueueSelected;
        }

        /// <summary>
        /// Only checks that an item is loaded. OnPurchaseTrackCommand makes its own stricter store
        /// id and album id check.
        /// </summary>
        private bool CanPurchaseTrackCommand()
        {
            return Player.CurrentPlaylistItem != null;
        }

        /// <summary>
        /// Bindable flag that mirrors the current item's CanPurchase. It is set by the player event
        /// handlers, not by the purchase command's predicate.
        /// </summary>
        public bool CanPurchaseTrack
        { 
            get
            {
                return _canPurchaseTrack;
            }
            private set
            {
                SetProperty(ref _canPurchaseTrack, value);
            }
        }

        private async void OnAddToQueueCommand()
        {
            await GlobalSelectionManager.QueueSelectionAsync();
        }

        private void OnGlobalSelectionManagerSelectionChanged()
        {
            int selectedCount = GlobalSelectionManager.SelectedCount;
            // Opens the bar when anything is selected and closes it when the count drops to zero.
            AppBarOpen = selectedCount > 0;

            // The CanExecute re-evaluation of the selection commands is handed to the dispatcher's
            // UI path. The labels below are set on the calling thread.
            Dispatch.ToUiLazy(
                () =>
                {
                    TakeStationOfflineCommand.RaiseCanExecuteChanged();
                    RefreshOfflineCommand.RaiseCanExecuteChanged();
                    DeleteOfflineCommand.RaiseCanExecuteChanged();
                    DeselectAllCommand.RaiseCanExecuteChanged();
                    PinCommand.RaiseCanExecuteChanged();
                    UnPinCommand.RaiseCanExecuteChanged();
                    DeselectAllCommand.RaiseCanExecuteChanged();
                    PlaySelectedCommand.RaiseCanExecuteChanged();
                    AddToQueueCommand.RaiseCanExecuteChanged();
                });

            // Counts below 10 are formatted into the single label, so a count of 3 fills the
            // clear-selection text with 3. At 10 or more, a fixed text with no number is used.
            SelectionText = selectedCount < 10
                ? String.Format(Translation.AppBarButtonClearSelection, selectedCount)
                : Translation.AppBarButtonClearMultipleSelection;
            PlaySelectionText = String.Format(Translation.AppBarPlaySelected, selectedCount);

            // This raise happens outside the dispatched block, on the thread that delivered the
            // selection event.
            DeselectAllCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A new playlist clears purchase availability until an item-changed event sets it again.
        /// </summary>
        private void OnPlaylistChanged()
        {
            CanPurchaseTrack = false;
        }
        
        /// <summary>
        /// Re-evaluates the two commands that depend on the current item. A null new item, meaning
        /// nothing is current, turns purchase off.
        /// </summary>
        private void OnPlaylistItemChanged(Nokia.Music.Features.Playlists.IPlaylistItem oldPlaylistItem, Nokia.Music.Features.Playlists.IPlaylistItem playlistItem)
        {
            NowPlayingCommand.RaiseCanExecuteChanged();
            PurchaseTrackCommand.RaiseCanExecuteChanged();

            CanPurchaseTrack = playlistItem != null && playlistItem.CanPurchase;
        }

        /// <summary>
        /// These predicates forward the selection manager's Show flags, which decide whether the
        /// delete, refresh, offline, pin and unpin buttons are enabled.
        /// </summary>
        private bool CanDeleteOfflineCommand()
        {
            return GlobalSelectionManager.ShowDelete;
        }

        private bool CanRefreshOfflineCommand()
        {
            return GlobalSelectionManager.ShowRefresh;
        }

        private bool CanTakeStationOfflineCommand()
        {
            return GlobalSelectionManager.ShowOffline;
        }

        private bool CanDeselectCommand()
        {
            return GlobalSelectionManager.SelectedCount > 0;
        }

        private bool CanNowPlaying()
        {
            return Player.CurrentPlaylistItem != null;
        }

        private bool CanPin()
        {
            return GlobalSelectionManager.ShowPin;
        }

        /// <summary>
        /// The task is kept in a local and not awaited, so the command returns at once while
        /// pinning continues. Unpin, refresh, offline and confirmed delete follow the same pattern.
        /// </summary>
        private void OnPin()
        {
            var pinAsyncTask = GlobalSelectionManager.PinAsync();
        }

        private bool CanUnPin()
        {
            return GlobalSelectionManager.ShowUnPin;
        }

        private void OnUnPin()
        {
            var unPinAsyncTask = GlobalSelectionManager.UnPinAsync();
        }

        private void OnDeleteOfflineCommand()
        {
            // Deletion starts only from the dialog's Confirm command. Cancel is passed with no
            // action, and the dialog title is an empty string.
            var messageDialog = MessageDialog.ShowAsync(Strings.Translation.HubOfflineDialogMixDeleteConfirmBody, string.Empty, new MessageDialogCommand(MessageDialogCommandType.Confirm, () =>
            {
                var deleteAsyncTask = GlobalSelectionManager.DeleteAsync();
            }), new MessageDialogCommand(MessageDialogCommandType.Cancel));
        }

        private void OnRefreshOfflineCommand()
        {
            var refreshAsyncTask = GlobalSelectionManager.RefreshAsync();
        }

        private void OnTakeStationOfflineCommand()
        {
            var offlineAsyncTask = GlobalSelectionManager.OfflineAsync();
        }

        private void OnDeselectAllCommand()
        {
            GlobalSelectionManager.DeselectAll();
        }

	    private void OnNowPlayingCommand()
	    {
            // Goes home scrolled to the player, then keeps the bar open only while a selection
            // remains. The click is logged with no item id.
            Navigation.NavigateHome(TransitionConstants.ScrollToPlayer);

            AppBarOpen = GlobalSelectionManager.SelectedCount > 0;
            MusicAnalytics.LogAction(AnalyticsEventType.NowPlayingClicked, null, false);
        }

        private void OnPurchaseTrackCommand()
        {
            // Stops unless a current item exists and has a non-whitespace store id and album id.
            // The album id is only checked, while the store id becomes both the event's product id
            // and the analytics value.
            if (Player.CurrentPlaylistItem == null || string.IsNullOrWhiteSpace(Player.CurrentPlaylistItem.StoreId) || string.IsNullOrWhiteSpace(Player.CurrentPlaylistItem.AlbumId))
            {
                return;
            }

            var productPageOpenedEvent = new ProductPageOpenedEvent { ProductId = Player.CurrentPlaylistItem.StoreId };
            EventAggregator.Publish(productPageOpenedEvent);
            MusicAnalytics.LogAction(AnalyticsEventType.DownloadTrackButtonClicked, Player.CurrentPlaylistItem.StoreId, false);
        }

        private void OnShowLyricsCommand()
        {
            // Runs the lyrics view model's own command first. Navigation to the player happens
            // only if that command left the lyrics interface showing.
            LyricsViewModel.ShowLyricsCommand.Execute(null);

            if (LyricsViewModel.ShowLyricsInterface)
            {
                Navigation.NavigateHome(TransitionConstants.ScrollToPlayer);
            }

            AppBarOpen = GlobalSelectionManager.SelectedCount > 0;
        }

        protected override Task NetworkStatusChangedHook()
        {
            // On a network change, only purchase enablement is re-evaluated. Nothing needs
            // awaiting, so a no-op task is returned.
            PurchaseTrackCommand.RaiseCanExecuteChanged();

            return TaskUtility.NoOperation();
        }

        private IGlobalSelectionManager _globalSelectionManager;
        private IPlayer _player;
        private IAppBarVisibility _appBarVisibility;        
        private bool _canPurchaseTrack;

        private string _playSelectionText = string.Empty;
        private string _selectionText = string.Empty;
    }
}
