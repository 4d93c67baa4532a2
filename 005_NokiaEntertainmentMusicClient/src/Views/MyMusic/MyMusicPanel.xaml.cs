namespace Nokia.Entertainment.Music.Client.Views.MyMusic
{
    using DependencyInjection;
    using UserControls;
    using ViewModels.MyMusic;
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// Defines the MyMusicPanel control
    /// </summary>
    internal sealed partial class MyMusicPanel : MusicUserControl
    {
        private MyRecentMusicViewModel _viewModel;

        /// <summary>
        /// Initializes a new instance of the MyMusicPanel class.
        /// </summary>
        public MyMusicPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attach event handlers
        /// </summary>
        protected override void AttachEventHandlers()
        {
            // no op
        }

        /// <summary>
        /// Remove event handlers
        /// </summary>
        protected override void RemoveEventHandlers()
        {
            // no op
        }

        /// <summary>
        /// Called when the MusicUserControl loaded
        /// </summary>
        protected override async void LoadedControl()
        {
            // The view model is created and loaded only on the first Loaded event. Later reloads
            // of the same control reuse it and do not fetch the data again.
            if (_viewModel == null)
            {
                _viewModel = Kernel_MyRecentMusicViewModel.Get();
                DataContext = _viewModel;
                await _viewModel.LoadData();
                // The list is bound after LoadData completes, so the grid stays empty until the
                // data has loaded.
                this.RecentAlbumList.ItemsSource = _viewModel.MyRecentMusic.RecentAlbums;
            }
        }

        private void OnMyMusicGridViewItemClick(object sender, ItemClickEventArgs e)
        {
            // The clicked album is passed straight to the play command. A click that arrives
            // before the first load has assigned _viewModel would throw.
            // The "all my music" item (its template's link) opens My Music instead.
            if (e.ClickedItem is Models.MyMusic.Recent.GoToMyMusicPlaceHolder)
            {
                _viewModel.SeeAllMyMusicCommand.Execute(null);
                return;
            }

            _viewModel.PlayAlbumCommand.Execute(e.ClickedItem);
        }
    }
}
