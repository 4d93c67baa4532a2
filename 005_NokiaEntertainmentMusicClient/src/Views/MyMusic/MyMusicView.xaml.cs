using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Models.MyMusic;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.ViewModels.MyMusic;
using Nokia.Music.Features.Navigation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace Nokia.Entertainment.Music.Client.Views.MyMusic
{
    /// <summary>
    /// The My Music page: the local library's albums (grouped as the user chooses) and songs;
    /// an album or song is played with a tap, an album's title opens it (its songs play the album from there).
    /// </summary>
    internal sealed partial class MyMusicView : MyMusicViewTypeDef
    {
        private MyMusicViewModel _viewModel;

        public MyMusicView()
        {
            InitializeComponent();
            RefreshButton.Content = Translation.MyMusicDatabaseRefreshConfirmFlyoutBody;
        }

        protected override MyMusicViewModel ViewModel
        {
            get { return _viewModel ?? (_viewModel = Kernel_MyMusicViewModel.Get()); }
        }

        protected override async void LoadDataForView(INavigationParameters parameters)
        {
            ViewModel.AttachToVisibilityChanged();
            await ViewModel.LoadData();
            // The library's lists exist once it is initialised (LoadData): the bindings read them from then on.
            DataContext = ViewModel;
        }

        protected override void CleanDataFromView(NavigationMode navigationMode)
        {
            ViewModel.DetachFromVisibilityChanged();
            ViewModel.DeselectAll();
        }

        protected override void AttachEventHandlers()
        {
            GroupingModes.SelectionChanged += OnGroupingModeChanged;
        }

        protected override void RemoveEventHandlers()
        {
            // A page that has been left stays bound to the shared view model: its picker no longer speaks for the listener.
            GroupingModes.SelectionChanged -= OnGroupingModeChanged;
        }

        private void OnGroupingModeChanged(object sender, SelectionChangedEventArgs e)
        {
            var mode = (MyMusicFilter)GroupingModes.SelectedIndex;
            // The stored mode, set as the page opens, replaces no earlier pick: only a listener's change is one.
            if (e.RemovedItems.Count > 0)
            {
                ViewModel.ChangeMode(mode);
            }

            if (mode == MyMusicFilter.Artists)
            {
                Albums.ItemsSource = ViewModel.MyMusicLibraryView.AlbumsByArtist;
            }
            else if (mode == MyMusicFilter.Genres)
            {
                Albums.ItemsSource = ViewModel.MyMusicLibraryView.AlbumsByGenre;
            }
            else
            {
                Albums.ItemsSource = ViewModel.MyMusicLibraryView.AlbumsByName;
            }
        }

        private void OnAlbumClick(object sender, ItemClickEventArgs e)
        {
            var album = e.ClickedItem as MyMusicAlbumBase;
            if (album != null && !album.IsIndexCard)
            {
                ViewModel.PlayAlbumCommand.Execute(album);
            }
        }

        private void OnSongClick(object sender, ItemClickEventArgs e)
        {
            var song = e.ClickedItem as MyMusicSongMinimal;
            if (song != null && !song.IsIndexCard)
            {
                ViewModel.PlaySongCommand.Execute(song);
            }
        }
    }
}
