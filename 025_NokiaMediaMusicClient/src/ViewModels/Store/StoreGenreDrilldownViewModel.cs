/*
 * Loads one genre's top tracks and top collections from the music API the first time a bound view
 * reads TopAlbums or TopSongs. Initialise should be called first, because the request is built
 * from GenreId. The response is marshalled to the UI dispatcher, where both collections are
 * refilled and the in-progress flag is cleared. A failed or null response goes to
 * GenericErrorGoBack instead. On each navigation, ResetNetworkAvailability runs only when both
 * lists already hold items.
 */
namespace Nokia.Media.MusicClient.ViewModels.Store {
  using Nokia.Music;
  using Nokia.Music.Features.Utilities.Collections;
  using Nokia.Music.Private.Views;
  using Nokia.Music.Types;
  using Nokia.Utilities.Phone.Application;
  using System;
  using System.Linq;
  using Nokia.Media.MusicClient.Models.Environment;

  /// <summary>
  /// Contains the view model data for Store Genres drilldown locations.
  /// </summary>
  public class StoreGenreDrilldownViewModel : StoreViewModelBase {
    public string GenreId {
      get {
        return _genreId;
      }
      private set {
        if (value != _genreId) {
          _genreId = value;
          RaisePropertyChanged("GenreId");
        }
      }
    }

    public string GenreName {
      get {
        return _genreName;
      }
      private set {
        if (value != _genreName) {
          _genreName = value;
          RaisePropertyChanged("GenreName");
        }
      }
    }

    public bool IsInitialised {
      get; private set;
    }

    /// <summary>
    /// The first read starts the fetch and returns the current collection at once; items arrive
    /// when the dispatched response handler refills it.
    /// </summary>
    public OptimisedObservableCollection<Product> TopAlbums {
      get {
        // _viewsInitialised is set only after a successful response, so every read before then
        // calls InitialiseTopProductsView again.
        if (!_viewsInitialised) {
          InitialiseTopProductsView();
        }

        return _topAlbums;
      }
    }

    public OptimisedObservableCollection<Product> TopSongs {
      get {
        if (!_viewsInitialised) {
          InitialiseTopProductsView();
        }

        return _topSongs;
      }
    }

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

    [Inject]
    public IStoreSettings StoreSettings { private get; set; }

    // This is done to support the basic drill down VM binding and not be required to inject the properties.
    public void Initialise(string genreId, string genreName) {
      // A second call throws, so GenreId and GenreName stay fixed after the first call.
      if (IsInitialised) {
        throw new InvalidOperationException("ViewModel is already initialised");
      }

      this.IsInitialised = true;
      this.GenreId = genreId;
      this.GenreName = genreName;
    }

    protected override void NavigatedToHook() {
      ResetFlags();
    }

    private void GenreViewCommandCompleted(Response<GenreView> genreViewResponse) {
      if (genreViewResponse != null && genreViewResponse.Succeeded) {
        // Collections bound to the UI are changed only on the UI dispatcher; the completion flags
        // are set there too, after the lists are filled.
        ApplicationDispatcher.UiDispatch(() => {
          GenreView result = genreViewResponse.Result;

          _topSongs.ReplaceWith(result.TopTracksForGenre, int.MaxValue);
          _topAlbums.ReplaceWith(result.TopCollectionsForGenre, int.MaxValue);

          ViewCommandRequestInProgress = false;
          _viewsInitialised = true;
        });
      } else {
        GenericErrorGoBack(genreViewResponse);
      }
    }

    /// <summary>
    /// async void lets the property getters start the request without awaiting it.
    /// </summary>
    private async void InitialiseTopProductsView() {
      IMusicClient client = MusicApiFactory.Create();
      GenreView view = new GenreView() { Genre = GenreId };

      // With no configuration, the request is sent without exclusivity or overrides.
      if (StoreSettings.Configuration != null) {
        view.Exclusivity = StoreSettings.Configuration.Exclusivity;
        view.Overrides = StoreSettings.Configuration.Overrides;
      }

      var genreViewResponse = await client.GetViewAsync<GenreView>(view);

      GenreViewCommandCompleted(genreViewResponse);
    }

    private void ResetFlags() {
      // Both lists must be non-empty; if either is empty, nothing is reset.
      if (_topSongs.Any() && _topAlbums.Any()) {
        ResetNetworkAvailability();
      }
    }

    private readonly OptimisedObservableCollection<Product> _topAlbums =
        new OptimisedObservableCollection<Product>();

    private readonly OptimisedObservableCollection<Product> _topSongs =
        new OptimisedObservableCollection<Product>();

    private string _genreId;
    private string _genreName;
    private bool _requestInProgress;
    private bool _viewsInitialised;
  }
}
