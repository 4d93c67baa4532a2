/*
 * Fetches the store front page in one StoreView request: featured collections, top tracks, top
 * collections and genres. The results are kept in four bound collections.
 * GetFeaturedCollectionsAsync makes the request only while _viewsInitialised is false, fills the
 * lists on the UI dispatcher and returns the featured collection. On each navigation, RefreshData
 * clears the lists and resets the flag if the territory changed or RequiresRefresh is set, so the
 * next fetch reloads. ResumeFromTombstoneAsync fetches again and, if the featured list is empty,
 * resets the flags so a later call retries.
 */
namespace Nokia.Media.MusicClient.ViewModels.Store {
  using Nokia.Music;
  using Nokia.Music.Features.Utilities.Collections;
  using Nokia.Music.Private.Views;
  using Nokia.Music.Types;
  using Nokia.Utilities.Phone.Application;
  using Nokia.Utilities.Phone.Navigation;
  using System;
  using System.Threading.Tasks;
  using Nokia.Media.MusicClient.Models.Environment;

  /// <summary>
  /// Contains the view model data that binds to the Store Main View.
  /// </summary>
  public class StoreMainViewModel : StoreViewModelBase {
    public OptimisedObservableCollection<Genre> Genres {
      get {
        return _genres;
      }
    }

    public OptimisedObservableCollection<Product> TopAlbums {
      get {
        return _topAlbums;
      }
    }

    public OptimisedObservableCollection<Product> TopSongs {
      get {
        return _topSongs;
      }
    }

    [Inject]
    public IStoreSettings StoreSettings { private get; set; }

    public bool ViewCommandRequestInProgress {
      get {
        return _requestInProgress;
      }
      set {
        if (value != _requestInProgress) {
          _requestInProgress = value;
          RaisePropertyChanged("ViewCommandRequestInProgress");
        }
      }
    }

    /// <summary>
    /// Every call returns the same collection instance; its items appear once the dispatched
    /// replace has run.
    /// </summary>
    public async Task<OptimisedObservableCollection<Product>> GetFeaturedCollectionsAsync() {
      if (!_viewsInitialised) {
        IMusicClient client = MusicApiFactory.Create();
        StoreView storeView = new StoreView();

        if (StoreSettings.Configuration != null) {
          storeView.Exclusivity = StoreSettings.Configuration.Exclusivity;
          storeView.Overrides = StoreSettings.Configuration.Overrides;
        }

        Response<StoreView> response = await client.GetViewAsync<StoreView>(storeView);

        // A response is used only when it succeeded and carries a result; anything else goes to
        // GenericErrorGoBack and leaves the flag false.
        if (response.Succeeded && response.Result != null) {
          ApplicationDispatcher.UiDispatch(delegate {
            StoreView result = response.Result;

            _featureCollections.ReplaceWith(result.FeaturedCollections, int.MaxValue);
            _topSongs.ReplaceWith(result.TopTracks, int.MaxValue);
            _topAlbums.ReplaceWith(result.TopCollections, int.MaxValue);
            _genres.ReplaceWith(result.Genres, int.MaxValue);

            ViewCommandRequestInProgress = false;
            _viewsInitialised = true;
          });

          // The flag is also set here, outside the dispatched delegate, so a call made before the
          // UI update runs does not issue another request.
          _viewsInitialised = true;
        } else {
          GenericErrorGoBack(response);
        }
      }

      return _featureCollections;
    }

    public async void ResumeFromTombstoneAsync() {
      OptimisedObservableCollection<Product> products =
          await GetFeaturedCollectionsAsync();

      // An empty featured list is treated as a failed load. The flag is reset so the next
      // GetFeaturedCollectionsAsync call requests again.
      if (products.Count == 0) {
        _viewsInitialised = false;
        ViewCommandRequestInProgress = false;
        RaisePropertyChanged("FeaturedCollections");
      }
    }

    protected override void NavigatedToHook() {
      base.NavigatedToHook();

      RefreshData();
    }

    private void RefreshData() {
      // _loadedTerritory starts null, so the first navigation refreshes whenever Territory is
      // non-null.
      if (_loadedTerritory != ApplicationCulture.Territory ||
          RequiresRefresh) {
        _loadedTerritory = ApplicationCulture.Territory;
        // The flag is reset at once, while the clearing itself is queued on the UI dispatcher.
        _viewsInitialised = false;

        ApplicationDispatcher.UiDispatch(delegate {

          Genres.Clear();
          TopAlbums.Clear();
          TopSongs.Clear();
          _featureCollections.Clear();
        });

        RequiresRefresh = false;
      }
    }

    private readonly OptimisedObservableCollection<Product> _featureCollections =
        new OptimisedObservableCollection<Product>();

    private readonly OptimisedObservableCollection<Genre> _genres =
        new OptimisedObservableCollection<Genre>();

    private readonly OptimisedObservableCollection<Product> _topAlbums =
        new OptimisedObservableCollection<Product>();

    private readonly OptimisedObservableCollection<Product> _topSongs =
        new OptimisedObservableCollection<Product>();

    private string _loadedTerritory;
    /// <summary>
    /// The view starts in the in-progress state until a successful load sets this to false.
    /// </summary>
    private bool _requestInProgress = true;
    private bool _viewsInitialised;
  }
}
