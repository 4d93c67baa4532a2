/*
 * Presents one store product in a drilldown list: its buy label, a secondary text line and
 * clip-preview state, all driven by the download state held in the base class. Setting StoreSong
 * recomputes the texts as if no download had started. Base-class state and progress updates arrive
 * through AssignStateMessage and AssignProgressMessage and lead into SetDefaultSecondaryTitle and
 * UpdateDownloadProgressString. In idle, cancelled or payment-failure states, the entry shows a
 * buy label built from the store model and the price. In every other state it clears the buy label
 * and shows a progress string, falling back to SetSecondaryTitle when that string is empty.
 */
namespace Nokia.Media.MusicClient.ViewModels.Store {
  using Nokia.Utilities.Phone.Application;
  using Nokia.Media.MusicClient.Models;
  using Nokia.Media.MusicClient.Models.DownloadWorkflow;
  using Nokia.Media.MusicClient.Translations;
  using Nokia.Music.Types;
  using System;
  using Nokia.Media.MusicClient.Models.Environment;
  using Nokia.Media.MusicClient.Models.Store;

  /// <summary>
  /// Contains view model data for a Store Product drilldown items.
  /// </summary>
  public sealed class StoreProductDrilldownEntry : ViewModelEntryWithDownloadBase {
    /// <summary>
    /// Both services are required, and a null one throws ArgumentNullException. variousArtists
    /// decides whether the artist name appears in the secondary line.
    /// </summary>
    public StoreProductDrilldownEntry(IApplicationDispatcherService dispatcher,
        IStoreSettings storeSettings, IShouldShowStoreModel shouldShowStoreModel, bool variousArtists)
        : base(dispatcher) {
      if (storeSettings == null) {
        throw new ArgumentNullException("storeSettings");
      }

      this._storeSettings = storeSettings;

      if (shouldShowStoreModel == null) {
        throw new ArgumentNullException("shouldShowStoreModel");
      }

      this._shouldShowStoreModel = shouldShowStoreModel;

      this._variousArtists = variousArtists;
    }

    public string BuyTitle {
      get {
        return _buyTitle;
      }
      private set {
        if (_buyTitle != value) {
          _buyTitle = value;
          RaisePropertyChanged("BuyTitle");
        }
      }
    }

    public bool CanPurchase {
      get {
        return _canPurchase;
      }
      private set {
        if (_canPurchase != value) {
          _canPurchase = value;
          RaisePropertyChanged("CanPurchase");
        }
      }
    }

    /// <summary>
    /// Gets or sets the progress of the current music clip preview
    /// between 0 and 1.
    /// </summary>
    public double ClipProgress {
      get {
        return _clipProgress;
      }
      set {
        if (_clipProgress != value) {
          _clipProgress = value;
          RaisePropertyChanged("ClipProgress");
        }
      }
    }

    public bool IsClipPlaybackInProgress {
      get {
        return _isClipPlaybackInProgress;
      }
      set {
        if (_isClipPlaybackInProgress != value) {
          _isClipPlaybackInProgress = value;
          RaisePropertyChanged("IsClipPlaybackInProgress");
        }
      }
    }

    public string SecondaryTitle {
      get {
        return _secondaryTitle;
      }
      private set {
        if (_secondaryTitle != value) {
          _secondaryTitle = value;
          RaisePropertyChanged("SecondaryTitle");
        }
      }
    }

    public bool ShouldShowProgress {
      get {
        return _shouldShowProgress;
      }
      private set {
        if (_shouldShowProgress != value) {
          _shouldShowProgress = value;
          RaisePropertyChanged("ShouldShowProgress");
        }
      }
    }

    public Product StoreSong {
      get {
        return _storeSong;
      }
      // The setter raises no PropertyChanged for StoreSong itself; it only recomputes the derived
      // texts for DownloadState.NotStarted.
      set {
        _storeSong = value;
        SetDefaultSecondaryTitle(DownloadState.NotStarted);
      }
    }

    /// <summary>
    /// Reading Title requires StoreSong to be set.
    /// </summary>
    public string Title {
      get {
        return StoreSong.Name;
      }
    }

    /// <summary>
    /// Returns the clip preview to its start: progress 0 and not playing.
    /// </summary>
    public void ResetClipState() {
      ClipProgress = 0;
      IsClipPlaybackInProgress = false;
    }

    protected override void AssignProgressMessage() {
      UpdateDownloadProgressString(DownloadState);
    }

    protected override void AssignStateMessage(IDownload download) {
      base.AssignStateMessage(download);

      SetDefaultSecondaryTitle(DownloadState);
    }

    /// <summary>
    /// Sets the UI Bound strings for the Buy & Secondary texts.
    /// </summary>
    private void SetDefaultSecondaryTitle(DownloadState state) {
      // These five states all mean nothing is downloading and the product can be bought again, so
      // the buy label is shown.
      switch (state) {
        case DownloadState.NotStarted:
        case DownloadState.PaymentCancelled:
        case DownloadState.PaymentByOpeRequired:
        case DownloadState.PaymentNotAuthorised:
        case DownloadState.DownloadCanceled:
          // With no song set, no property changes in these states; the default branch still
          // updates the texts.
          if (StoreSong != null) {
            this.ShouldShowProgress = false;

            // CanPurchase follows the store model only and does not depend on price.
            this.CanPurchase = this._shouldShowStoreModel.ShouldShowStore;

            // The NMU store label takes precedence over any price text.
            if (this._shouldShowStoreModel.ShouldShowNmuStore) {
              BuyTitle = Resource.StoreProductNmuText;
            } else {
              if (StoreSong.Price != null) {
                // A price within 0.00001 of zero counts as free; for example, 0.000001 shows the
                // free text. A price of 0.99 instead gives the buy text, a space, then 0.99
                // formatted by CurrencyFormat.
                if (StoreSong.Price != null && Math.Abs(StoreSong.Price.Value) < 0.00001) {
                  BuyTitle = Resource.StoreProductFreeText;
                } else {
                  // This branch reads _storeSettings.Configuration without a null check.
                  string price = StoreSong.Price.Value.ToString(this._storeSettings.Configuration.CurrencyFormat);
                  BuyTitle = string.Format("{0} {1}", Resource.StoreProductBuyText, price);
                }
              } else {
                // A null price clears the buy label; SetSecondaryTitle then shows the album-only
                // text when the store is shown.
                BuyTitle = string.Empty;
              }
            }

            SetSecondaryTitle();
          }
          break;

        default:
          BuyTitle = string.Empty;
          // The progress indicator is shown only while Downloading; other non-idle states show
          // text alone.
          this.ShouldShowProgress = state == DownloadState.Downloading;
          UpdateDownloadProgressString(state);
          break;
      }
    }

    /// <summary>
    /// When neither store flag is set, SecondaryTitle is left as it was.
    /// </summary>
    private void SetSecondaryTitle() {
      if (StoreSong != null) {

        if (this._shouldShowStoreModel.ShouldShowNmuStore) {
          SecondaryTitle = this._variousArtists ? StoreSong.ArtistName : string.Empty;
        } else {
          if (this._shouldShowStoreModel.ShouldShowStore) {
            if (StoreSong.Price != null) {
              SecondaryTitle = this._variousArtists ? StoreSong.ArtistName : string.Empty;
            } else {
              SecondaryTitle = Resource.StoreProductAlbumOnly;
            }
          }
        }
      }
    }

    private void UpdateDownloadProgressString(DownloadState state) {
      // The text comes from the state, DownloadCompletionType and Progress; an empty result falls
      // back to the store-based secondary text.
      this.SecondaryTitle = state.ToUserString(this.DownloadCompletionType, this.Progress);

      if (String.IsNullOrEmpty(this.SecondaryTitle)) {
        this.SetSecondaryTitle();
      }
    }

    private readonly IShouldShowStoreModel _shouldShowStoreModel;

    private readonly IStoreSettings _storeSettings;

    /// <summary>
    /// Fixed at construction; when true, the per-item artist name fills the secondary line.
    /// </summary>
    private readonly bool _variousArtists;

    private string _buyTitle;

    private double _clipProgress;

    private bool _isClipPlaybackInProgress;

    private string _secondaryTitle;

    private bool _shouldShowProgress;

    private bool _canPurchase;

    private Product _storeSong;
  }
}
