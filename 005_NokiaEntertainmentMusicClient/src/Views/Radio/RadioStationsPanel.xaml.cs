namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    using Nokia.Entertainment.Music.Client.DependencyInjection;
    using Nokia.Entertainment.Music.Client.UserControls;
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// One radio list of the main hub (written for the stand-in build; the hub's original section
    /// templates are not in the first commit). Kind picks the view model the kernel gives:
    /// "Recent" (recent mixes), "Top" (featured mixes of the mix groupings) or "Offline"
    /// (stations kept offline). The view model is loaded on the first Loaded event, and a click on
    /// a station goes to the view model's StationSelectedCommand, as on the stations page. The featured
    /// mixes show "More mixes" (StationGroupMoreCommand: the mixes page).
    /// </summary>
    internal sealed partial class RadioStationsPanel : MusicUserControl
    {
        private RadioViewModelBase _viewModel;

        public RadioStationsPanel()
        {
            InitializeComponent();
        }

        public string Kind { get; set; }

        public RadioViewModelBase ViewModel
        {
            get { return _viewModel; }
        }

        protected override void AttachEventHandlers()
        {
            _viewModel.ClearSelections += OnClearSelections;
        }

        protected override void RemoveEventHandlers()
        {
            _viewModel.ClearSelections -= OnClearSelections;
        }

        /// <summary>
        /// The view model has deselected its stations (after an app bar command): the list lets go of them too.
        /// </summary>
        private void OnClearSelections()
        {
            Stations.SelectedItems.Clear();
        }

        protected override async void LoadedControl()
        {
            if (_viewModel != null)
            {
                return;
            }

            switch (Kind)
            {
                case "Top":
                    _viewModel = Kernel_RadioTopStationsViewModel.Get();
                    MoreMixesButton.Visibility = Windows.UI.Xaml.Visibility.Visible;
                    break;
                case "Offline":
                    _viewModel = Kernel_RadioOfflineStationsViewModel.Get();
                    break;
                default:
                    _viewModel = Kernel_RadioRecentMixesViewModel.Get();
                    break;
            }

            // The panel stands three times on the hub; its list is named after the kind
            // (RecentStations, TopStations, OfflineStations) so each can be told apart.
            Stations.Name = (Kind ?? "Recent") + "Stations";
            DataContext = _viewModel;
            await _viewModel.LoadData();
        }

        /// <summary>
        /// Selected mixes (right-click) are marked on their view models, which the app bar acts on (play,
        /// offline, pin).
        /// </summary>
        private void OnStationSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (var item in e.AddedItems)
            {
                // The "play me" entry is no mix to play, keep offline or pin: it never stays selected (as the create panel's placeholder).
                if (item is RadioRecentMixesViewModel.ObservableRadioStationPlaceholder)
                {
                    Stations.SelectedItems.Remove(item);
                    continue;
                }

                ((ObservableRadioStation)item).IsSelected = true;
            }

            foreach (var item in e.RemovedItems)
            {
                ((ObservableRadioStation)item).IsSelected = false;
            }
        }

        private void OnStationClick(object sender, ItemClickEventArgs e)
        {
            // The recent mixes' first item is the "play me" entry (an empty station): it runs the play me command.
            var recent = _viewModel as RadioRecentMixesViewModel;
            if (recent != null && e.ClickedItem is RadioRecentMixesViewModel.ObservableRadioStationPlaceholder)
            {
                recent.PlayMeCommand.Execute(null);
            }
            else if (_viewModel != null)
            {
                _viewModel.StationSelectedCommand.Execute(e.ClickedItem);
            }
        }
    }
}
