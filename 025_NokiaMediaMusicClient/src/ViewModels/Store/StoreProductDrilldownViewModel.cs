/*
 * Shows one store product (a track, album or box) fetched by id, lists its tracks as entries,
 * plays preview clips, loads similar products page by page and hands purchases to a download
 * pipeline. Initialise fetches the product, and ProductCommandCompleted fills Songs. The
 * navigation hooks attach and detach the pipeline and per-download handlers, and each of those
 * events recomputes the collection flags that drive the buy button and the purchase-in-progress
 * flag. A purchase runs in order: OnPurchaseProductCommand, then a sign-in operation, then
 * PurchaseProductAfterSignIn, then AlreadyDownloadedAcknowledgement, then
 * ConfirmAndPurchaseProduct, and finally InitiatePurchaseAfterChecksPerformed. These steps share
 * _itemToPurchase and _purchaseInitTerritory, which are set before sign-in and read after it. The
 * nested list fetches recommendations in pages of 25 and marshals its updates onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Phone.Net.NetworkInformation;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.Navigation;
using Nokia.Media.MusicClient.Models.Preview;
using Nokia.Media.MusicClient.Models.Store;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.UserOperations;
using Nokia.Music.Private;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Store;
using Nokia.Utilities.Collections;
using Nokia.Utilities.Phone.Input;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Media.MusicClient.Models.Media;
using Nokia.Media.AudioAgent.Core.Models.UserHistory;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.ViewModels.Store
{
    /// <summary>
    /// Most of the bindable properties below raise PropertyChanged only when the assigned value
    /// differs. PopulateAlbumDownloadStatus can therefore reassign every flag on each pipeline
    /// event without raising redundant notifications.
    /// </summary>
    public sealed class StoreProductDrilldownViewModel : StoreViewModelBase
    {
        /// <summary>
        /// Assigned only when the constructor receives a non-null factory. It creates a client for
        /// each product fetch and is passed to every recommendations list.
        /// </summary>
        private readonly IMusicClientFactory _musicClientFactory;
        private bool _albumContainsFailedDownloads;
        private bool _collectionIsComplete;
        private bool _collectionIsDownloading;
        private bool _collectionPaymentFailed;
        /// <summary>
        /// Starts true so the buy button is visible before PopulateAlbumDownloadStatus has run for
        /// the first time.
        /// </summary>
        private bool _showCollectionBuyButton = true;
        private string _entityId;
        /// <summary>
        /// Holds the entry whose clip was requested while sign-in was pending, so
        /// PlayClipAfterSignIn can play it once the account operation completes.
        /// </summary>
        private StoreProductDrilldownEntry _entry;
        private bool _isPurchaseProductCommandInProgress;
        /// <summary>
        /// Set by OnPurchaseProductCommand before sign-in and read by every later purchase step. It
        /// can be a single track while Product is the album being shown.
        /// </summary>
        private Product _itemToPurchase;
        /// <summary>
        /// Territory at the moment the purchase started. PurchaseProductAfterSignIn compares it
        /// with the signed-in account's territory and abandons the purchase if they differ.
        /// </summary>
        private string _purchaseInitTerritory;
        private Product _product;
        private string _productName;
        private ProductType _productType;
        private bool _recommendationsCommandInProgress;
        /// <summary>
        /// Set when a recommendations page loads with zero items, so the next
        /// InitialiseRecommendationsCommand rebuilds the list instead of keeping an empty one.
        /// </summary>
        private bool _refreshRecommendations;

        public StoreProductDrilldownViewModel(IMusicClientFactory musicClientFactory)
        {
            if (musicClientFactory != null)
            {
                _musicClientFactory = musicClientFactory;
            }

            // Songs is filled only once per product, by ProductCommandCompleted. Initialise uses
            // its non-emptiness to detect a return visit and skip refetching.
            Songs = new OptimisedObservableCollection<StoreProductDrilldownEntry>();
            PlayClipCommand = new DelegateCommand<StoreProductDrilldownEntry>(OnPlayClipCommand);
            PlayProductClipCommand = new DelegateCommand(OnPlayProductClipCommand);
            StopClipCommand = new DelegateCommand(OnStopClipPlayback);
            PurchaseProductCommand = new DelegateCommand<Product>(OnPurchaseProductCommand);
            InitialiseRecommendationsCommand = new DelegateCommand(OnInitialiseRecommendationsCommand);
            StoreSearchNavigateCommand = new DelegateCommand<string>(OnStoreSearchNavigateCommand);
            NavigateToProductCommand = new DelegateCommand(OnNavigateToProductCommand);
        }

        [Inject]
        public IMusicClientLogger ClientLogger { private get; set; }

        [Inject]
        public IConfirmPurchaseMessageBox ConfirmPurchaseMessageBox { private get; set; }

        [Inject]
        public IDownloadPipeline DownloadPipeline { private get; set; }

        [Inject]
        public IMediaLibrary MediaLibrary { private get; set; }

        [Inject]
        public IMediaNavigation MediaNavigation { private get; set; }

        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

        [Inject]
        public IPreviewModelFacade PreviewModelFacade { get; set; }

        [Inject]
        public IProductPurchaseModel ProductPurchaseModel { private get; set; }

        [Inject]
        public ISearchNavigation SearchNavigation { private get; set; }

        [Inject]
        public IShouldShowStoreModel ShouldShowStoreModel { private get; set; }

        [Inject]
        public ISignInManager SignInManager { get; set; }

        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        [Inject]
        public INmuUserOperationFactory NmuUserOperationFactory { private get; set; }

        [Inject]
        public IUserEventFactory UserEventFactory { private get; set; }

        public bool AlbumContainsFailedDownloads
        {
            get
            {
                return _albumContainsFailedDownloads;
            }

            private set
            {
                if (value != _albumContainsFailedDownloads)
                {
                    _albumContainsFailedDownloads = value;

                    RaisePropertyChanged("AlbumContainsFailedDownloads");
                }
            }
        }

        public bool CollectionIsComplete
        {
            get
            {
                return _collectionIsComplete;
            }

            private set
            {
                if (value != _collectionIsComplete)
                {
                    _collectionIsComplete = value;

                    RaisePropertyChanged("CollectionIsComplete");
                }
            }
        }

        public bool CollectionIsDownloading
        {
            get
            {
                return _collectionIsDownloading;
            }

            private set
            {
                if (value != _collectionIsDownloading)
                {
                    _collectionIsDownloading = value;

                    RaisePropertyChanged("CollectionIsDownloading");
                }
            }
        }

        public bool CollectionPaymentFailed
        {
            get
            {
                return _collectionPaymentFailed;
            }

            private set
            {
                if (value != _collectionPaymentFailed)
                {
                    _collectionPaymentFailed = value;

                    RaisePropertyChanged("CollectionPaymentFailed");
                }
            }
        }

        public string EntityId
        {
            get
            {
                return _entityId;
            }

            private set
            {
                if (value != _entityId)
                {
                    _entityId = value;

                    RaisePropertyChanged("EntityId");
                }
            }
        }

        /// <summary>
        /// The checks run in order. With no product or the store hidden, the result is empty. In
        /// the NMU store the NMU text is shown whatever the price. A null price gives empty. Zero
        /// or negative gives the free text. Any other value is formatted with the configured
        /// currency format, so 0 shows the free text and 1.29 shows the formatted amount.
        /// </summary>
        public string FormattedPriceString
        {
            get
            {
                if (Product == null || !ShouldShowStoreModel.ShouldShowStore)
                {
                    return string.Empty;
                }

                if (ShouldShowStoreModel.ShouldShowNmuStore)
                {
                    return Resource.StoreProductNmuText;
                }

                if (Product.Price == null)
                {
                    return string.Empty;
                }

                var price = Product.Price.Value;

                if (!(price > 0))
                {
                    return Resource.StoreProductFreeText;
                }

                return price.ToString(StoreSettings.Configuration.CurrencyFormat);
            }
        }

        public ICommand InitialiseRecommendationsCommand { get; private set; }

        /// <summary>
        /// Set only on the fetch path of Initialise, and never reset to false in this class.
        /// </summary>
        public bool IsInitialised { get; private set; }

        /// <summary>
        /// Guards the purchase flow against re-entry. It is set in OnPurchaseProductCommand and
        /// cleared on cancel, failure, sign-in failure, pipeline refusal, or download progress
        /// reported through the pipeline handlers.
        /// </summary>
        public bool IsPurchaseProductCommandInProgress
        {
            get
            {
                return _isPurchaseProductCommandInProgress;
            }

            private set
            {
                if (value != _isPurchaseProductCommandInProgress)
                {
                    _isPurchaseProductCommandInProgress = value;

                    RaisePropertyChanged("IsPurchaseProductCommandInProgress");
                }
            }
        }

        public ICommand NavigateToProductCommand { get; private set; }

        public ICommand PlayClipCommand { get; private set; }

        public ICommand PlayProductClipCommand { get; private set; }

        /// <summary>
        /// Besides Product itself, the setter also notifies the price string and the button label,
        /// because both getters are computed from Product and have no backing fields.
        /// </summary>
        public Product Product
        {
            get
            {
                return _product;
            }

            private set
            {
                if (value != _product)
                {
                    _product = value;

                    RaisePropertyChanged("Product");
                    RaisePropertyChanged("FormattedPriceString");
                    RaisePropertyChanged("PurchaseButtonLabel");
                }
            }
        }

        /// <summary>
        /// When non-empty at fetch time, it triggers an affiliate navigation event for the loaded
        /// product.
        /// </summary>
        public string ReferralId { get; set; }

        public string ProductName
        {
            get
            {
                return _productName;
            }

            private set
            {
                if (value != _productName)
                {
                    _productName = value;

                    RaisePropertyChanged("ProductName");
                }
            }
        }

        public ProductType ProductType
        {
            get
            {
                return _productType;
            }

            private set
            {
                if (value != _productType)
                {
                    _productType = value;

                    RaisePropertyChanged("ProductType");
                }
            }
        }

        /// <summary>
        /// Unlike FormattedPriceString, this does not consult ShouldShowStore. Any loaded product
        /// gets either the NMU text or the buy text.
        /// </summary>
        public string PurchaseButtonLabel
        {
            get
            {
                if (Product == null)
                {
                    return string.Empty;
                }

                if (ShouldShowStoreModel.ShouldShowNmuStore)
                {
                    return Resource.StoreProductNmuText;
                }

                return Resource.StoreProductBuyText;
            }
        }

        public ICommand PurchaseProductCommand { get; private set; }

        public RecommendationsVirtualisedList Recommendations { get; private set; }

        public bool RecommendationsCommandInProgress
        {
            get
            {
                return _recommendationsCommandInProgress;
            }

            private set
            {
                if (value != _recommendationsCommandInProgress)
                {
                    _recommendationsCommandInProgress = value;

                    RaisePropertyChanged("RecommendationsCommandInProgress");
                }
            }
        }

        /// <summary>
        /// Distinguishes an empty result from a failed load. It is true only once a list exists,
        /// its load has finished, it has no items, and neither the network-unavailable nor the
        /// service-unavailable flag is set. OnRecommendationsPageLoaded raises its change
        /// explicitly because it has no setter.
        /// </summary>
        public bool RecommendationsNoResults
        {
            get
            {
                return Recommendations != null && !RecommendationsCommandInProgress
                       && Recommendations.Count == 0 && !IsNetworkUnavailable && !IsServiceUnavailable;
            }
        }

        /// <summary>
        /// Recomputed in PopulateAlbumDownloadStatus from the pipeline state, or, for a collection
        /// the pipeline does not know, from the store mode and the product price.
        /// </summary>
        public bool ShowCollectionBuyButton
        {
            get
            {
                return _showCollectionBuyButton;
            }

            private set
            {
                if (value != _showCollectionBuyButton)
                {
                    _showCollectionBuyButton = value;

                    RaisePropertyChanged("ShowCollectionBuyButton");
                }
            }
        }

        /// <summary>
        /// Builds a new list on every read, grouped by role in a fixed order: actors, lyricists,
        /// singers, movie directors, movie producers, music directors. When no product is loaded it
        /// returns an empty list.
        /// </summary>
        public IList<ICollaboratorItem> Collaborators
        {
            get
            {
                List<ICollaboratorItem> collaboratorItems = new List<ICollaboratorItem>();
                if (Product != null)
                {
                    collaboratorItems.AddRange(this.BuildCollaboratorItems(Product.ActorNames, Role.Actor));
                    collaboratorItems.AddRange(this.BuildCollaboratorItems(Product.LyricistsNames, Role.Lyricist));
                    collaboratorItems.AddRange(this.BuildCollaboratorItems(Product.SingerNames, Role.Singer));
                    collaboratorItems.AddRange(this.BuildCollaboratorItems(Product.MovieDirectorNames, Role.MovieDirector));
                    collaboratorItems.AddRange(this.BuildCollaboratorItems(Product.MovieProducerNames, Role.MovieProducer));
                    collaboratorItems.AddRange(this.BuildCollaboratorItems(Product.MusicDirectorNames, Role.MusicDirector));
                }
                return collaboratorItems;
            }
        }

        public OptimisedObservableCollection<StoreProductDrilldownEntry> Songs { get; private set; }

        public ICommand StopClipCommand { get; private set; }

        public ICommand StoreSearchNavigateCommand { get; private set; }

        /// <summary>
        /// Both the store configuration and the product itself must flag parental advisory for the
        /// indicator to show.
        /// </summary>
        public bool DisplayParentAdvisory
        {
            get
            {
                return StoreSettings.Configuration.ParentalAdvisory && Product.ParentalAdvisory;
            }
        }

        /// <summary>
        /// Requires the device to report a network, so an empty result is not refetched while
        /// offline. The pending flag stays set until a fetch is actually attempted.
        /// </summary>
        private bool RefreshRecommendations
        {
            get
            {
                return _refreshRecommendations && DeviceNetworkInformation.IsNetworkAvailable;
            }
        }

        /// <summary>
        /// Tells the pipeline that payment for the current product was cancelled before aborting
        /// sign-in. Sign-in is aborted only while an operation is in progress.
        /// </summary>
        public void AbortSecureOperation()
        {
            this.NotifyPaymentCancelled();

            if (IsOperationInProgress)
            {
                this.SignInManager.AbortSecureOperation();
            }
        }

        /// <summary>
        /// Called on each visit to the page, and the media element is rebound every time. The
        /// product is fetched only on the first call, while Songs is still empty. A blank id is
        /// logged and the page navigates back instead of fetching.
        /// </summary>
        public async Task Initialise(string productId, string productName, ProductType productType, string referralId, IMediaElement mediaElement)
        {
            if (mediaElement == null)
            {
                throw new ArgumentNullException("mediaElement");
            }

            // Assigned through the UI dispatcher because the media element belongs to the UI
            // thread. This happens before the early return, so return visits also rebind it.
            ApplicationDispatcher.UiDispatch(() =>
            {
                PreviewModelFacade.MediaElement = mediaElement;
            });

            // On a return visit the data is already loaded. Re-raising the busy property lets the
            // view refresh its indicator without a second request.
            if (Songs.Any())
            {
                RaisePropertyChanged("IsProductCommandInProgress");
                return;
            }

            IsInitialised = true;

            EntityId = productId;
            ProductName = productName;
            ProductType = productType;
            ReferralId = referralId;

            if (!string.IsNullOrWhiteSpace(EntityId))
            {
                IsProductCommandInProgress = true;

                // ConfigureAwait(false) means ProductCommandCompleted may run off the UI thread.
                // That is why it dispatches its collection updates back to the UI.
                Response<Product> result = await _musicClientFactory.Create().GetProductAsync(EntityId).ConfigureAwait(continueOnCapturedContext: false);

                ProductCommandCompleted(result);

                IsProductCommandInProgress = false;
            }
            else
            {
                // Records the received id, name, type and current territory before the generic
                // error navigation leaves the page.
                LogValues(productId, productName, productType);
                GenericServiceErrorGoBack();
            }
        }

        /// <summary>
        /// Undoes NavigatedToHook and DownloadPipelineDownloadAdded: it detaches the preview
        /// element, frees the recommendation pages, and removes every per-download handler along
        /// with both pipeline handlers. Without this, events would keep reaching a page that is no
        /// longer shown.
        /// </summary>
        protected override void NavigatedFromHook()
        {
            base.NavigatedFromHook();

            PreviewModelFacade.MediaElement = null;

            if (Recommendations != null)
            {
                Recommendations.FreeMemory();
            }

            // Only entries that currently hold a download can have a StateChanged handler
            // attached, so the others are skipped.
            foreach (StoreProductDrilldownEntry song in Songs.Where(song => song.Download != null))
            {
                song.Download.StateChanged -= DownloadOnStateChanged;
            }

            DownloadPipeline.DownloadAdded -= DownloadPipelineDownloadAdded;
            DownloadPipeline.DownloadFinished -= DownloadPipelineDownloadFinished;
            PreviewModelFacade.NavigatedFrom();
        }

        /// <summary>
        /// Subscribes to pipeline events and re-reads each entry's download, attaching StateChanged
        /// handlers. ProductCommandCompleted calls PopulateDownloadElements(false), so on a fresh
        /// load, handlers come only from here and from DownloadPipelineDownloadAdded.
        /// </summary>
        protected override void NavigatedToHook()
        {
            // Network availability is reset only when both the songs and the recommendations
            // already hold data; see ResetFlags.
            ResetFlags();

            DownloadPipeline.DownloadAdded += DownloadPipelineDownloadAdded;
            DownloadPipeline.DownloadFinished += DownloadPipelineDownloadFinished;

            PreviewModelFacade.UpdateProductStatus(Songs, _productType);
            PopulateDownloadElements(true);
            PreviewModelFacade.NavigatedTo();
        }

        /// <summary>
        /// When the model reports the item as already downloaded, it asks the user to continue or
        /// cancel. Button index 0 is Continue and runs the action. Any other answer, including a
        /// dismissal that returns no value, ends the purchase by clearing the in-progress flag.
        /// Otherwise the action runs directly.
        /// </summary>
        private void AlreadyDownloadedAcknowledgement(Action action)
        {
            if (ProductPurchaseModel.AlreadyDownloaded)
            {
                string[] buttonLabels = { Resource.ApplicationButtonContinue, Resource.ApplicationButtonCancel };

                MessageBox.BeginShow(
                    Resource.AlreadyDownloadedMessageTitle,
                    Resource.AlreadyDownloadedMessageBody,
                    buttonLabels,
                    0,
                    ar =>
                    {
                        int? response = MessageBox.EndShow(ar);

                        if (response.HasValue && response.Value == 0)
                        {
                            action();
                        }
                        else
                        {
                            this.IsPurchaseProductCommandInProgress = false;
                        }
                    },
                    null);
                return;
            }

            action();
        }

        /// <summary>
        /// Runs on the UI thread because it may show a dialog. In each of these cases the purchase
        /// goes straight to the pipeline without the confirmation box: DRM-free unlimited
        /// downloads, a price within 0.0001 of zero, credit below the price, or an item already
        /// acknowledged as downloaded. Every other case asks the user to confirm first.
        /// </summary>
        private void ConfirmAndPurchaseProduct()
        {
            this.ApplicationDispatcher.UiDispatch(
                () =>
                {
                    if (this.StoreSettings.FeatureConfiguration.UnlimitedDownloadsStatus == UnlimitedDownloadsStatus.DrmFree)
                    {
                        InitiatePurchaseAfterChecksPerformed();
                        return;
                    }

                    // Treats tiny floating values as free. For example, a price of 0.00005 skips
                    // confirmation exactly as 0 does.
                    if (Math.Abs(this._itemToPurchase.Price.Value - 0) < 0.0001)
                    {
                        InitiatePurchaseAfterChecksPerformed();
                        return;
                    }

                    // With credit below the price, the pipeline's payment handling takes over. For
                    // example, an estimate of 1.00 against a price of 1.29 goes straight to
                    // InitiatePurchaseAfterChecksPerformed.
                    if (this._itemToPurchase.Price != null && SignInManager.CreditEstimate < this._itemToPurchase.Price.Value)
                    {
                        // Intercept the call if payment is already in progress, reset UI
                        if (_itemToPurchase.Category == Category.Track && DownloadPipeline.AlbumHasPaymentInProgress(this.Product.Id))
                        {
                            this.IsPurchaseProductCommandInProgress = false;
                            return;
                        }

                        InitiatePurchaseAfterChecksPerformed();
                        return;
                    }

                    // This point is reached only after AlreadyDownloadedAcknowledgement got a
                    // Continue, so a second confirmation is skipped.
                    if (ProductPurchaseModel.AlreadyDownloaded)
                    {
                        InitiatePurchaseAfterChecksPerformed();
                        return;
                    }

                    // OnInitiatePurchaseResponse receives the dialog result and either proceeds or
                    // clears the in-progress flag.
                    this.ConfirmPurchaseMessageBox.ConfirmPurchase(ConvertToDownloadableItem(_itemToPurchase), false, OnInitiatePurchaseResponse);
                });
        }

        /// <summary>
        /// Albums and boxes both become store albums and tracks become store songs. Any other
        /// category yields null.
        /// </summary>
        private IStoreDownloadableItem ConvertToDownloadableItem(Product product)
        {
            switch (product.Category)
            {
                case Category.Album:
                case Category.Box:
                    return product.ToStoreAlbum();
                case Category.Track:
                    return product.ToStoreSong();
            }

            return null;
        }

        /// <summary>
        /// Materialised with ToList so the pipeline receives a fixed list rather than a lazy
        /// projection.
        /// </summary>
        private IEnumerable<IStoreSong> ConvertToSongList(IEnumerable<Product> tracks)
        {
            return tracks.Select(track => track.ToStoreSong()).ToList();
        }

        /// <summary>
        /// A null track sequence yields an empty list, not an exception. A new entry is built for
        /// each track.
        /// </summary>
        private IList<StoreProductDrilldownEntry> ConvertToStoreProductDrilldownEntryList(IEnumerable<Product> tracks)
        {
            List<StoreProductDrilldownEntry> results = new List<StoreProductDrilldownEntry>();
            if (tracks != null)
            {
                foreach (Product track in tracks)
                {
                    results.Add(CreateEntry(track));
                }
            }

            return results;
        }

        /// <summary>
        /// Each entry records whether the current Product is a various-artists release.
        /// ProductCommandCompleted therefore assigns Product before building entries.
        /// </summary>
        private StoreProductDrilldownEntry CreateEntry(Product item)
        {
            return new StoreProductDrilldownEntry(this.ApplicationDispatcher, StoreSettings, ShouldShowStoreModel, Product != null && Product.VariousArtists) { StoreSong = item };
        }

        private bool IsProductCollection(Product product)
        {
            return product.Category == Category.Album || product.Category == Category.Box;
        }

        /// <summary>
        /// The two message parts are separated by an empty line. OK hands control to
        /// OnTerritoryChangeGoBackClose, which leaves the page.
        /// </summary>
        private void DoTerritoryChangedMessage()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(Resource.TerritoryChangedMessageBody1);
            builder.AppendLine(string.Empty);
            builder.AppendLine(Resource.TerritoryChangedMessageBody2);

            MessageBox.BeginShow(
                Resource.TerritoryChangedMessageTitle,
                builder.ToString(),
                new[] { Resource.MessageBoxOkButton },
                0,
                OnTerritoryChangeGoBackClose,
                null);
        }

        /// <summary>
        /// While a purchase is pending, the flag is cleared as soon as any attached download
        /// reaches a failed or cancelled state or a state that IsADownloadState accepts, since the
        /// purchase step is then over.
        /// </summary>
        private void DownloadOnStateChanged(IDownload download)
        {
            if (IsPurchaseProductCommandInProgress)
            {
                if (download.DownloadState.IsFailureOrCancelledState() || download.DownloadState.IsADownloadState())
                {
                    this.IsPurchaseProductCommandInProgress = false;
                }
            }
        }

        /// <summary>
        /// Only track downloads are matched to entries, by entity id, where they get a state
        /// handler and become the entry's download. Album downloads skip matching. In both cases
        /// the collection flags are recomputed.
        /// </summary>
        private void DownloadPipelineDownloadAdded(IDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            if (!download.IsAlbum)
            {
                foreach (StoreProductDrilldownEntry song in Songs)
                {
                    if (song.StoreSong.Id == download.EntityId)
                    {
                        download.StateChanged += DownloadOnStateChanged;
                        song.Download = download;
                    }
                }
            }

            PopulateAlbumDownloadStatus();
        }

        /// <summary>
        /// Clears the pending purchase whichever download finished, then recomputes the collection
        /// flags.
        /// </summary>
        private void DownloadPipelineDownloadFinished(IDownload download)
        {
            if (download == null)
            {
                throw new ArgumentNullException("download");
            }

            IsPurchaseProductCommandInProgress = false;

            PopulateAlbumDownloadStatus();
        }

        /// <summary>
        /// Requires _itemToPurchase to be set. A track is sent with its album context: the shown
        /// Product when that is an album, otherwise the shown product's TakenFrom. A collection is
        /// sent together with every listed song. If the pipeline refuses, the in-progress flag is
        /// cleared. Any other category throws.
        /// </summary>
        private void InitiatePurchaseAfterChecksPerformed()
        {
            if (_itemToPurchase.Category == Category.Track)
            {
                this.MusicClientAnalytics.LogProductPurchase(_itemToPurchase.Id);

                Product takenFrom = this.Product;
                if (takenFrom.Category != Category.Album)
                {
                    takenFrom = takenFrom.TakenFrom;
                }

                if (!this.DownloadPipeline.BeginProcessing(_itemToPurchase.ToStoreSong(), takenFrom.ToStoreAlbum(_itemToPurchase.ArtistName), ReferralId))
                {
                    this.IsPurchaseProductCommandInProgress = false;
                }
            }
            else if (IsProductCollection(_itemToPurchase))
            {
                this.MusicClientAnalytics.LogProductPurchase(_itemToPurchase.Id);

                // Uses the already-loaded entries rather than refetching, so the pipeline gets
                // exactly the tracks displayed on the page.
                List<Product> songs = Songs.Select(x => x.StoreSong).ToList();

                if (!this.DownloadPipeline.BeginProcessing(_itemToPurchase.ToStoreAlbum(), ConvertToSongList(songs), ReferralId))
                {
                    this.IsPurchaseProductCommandInProgress = false;
                }
            }
            else
            {
                throw new InvalidOperationException("Unknown StoreItem type");
            }
        }

        /// <summary>
        /// Each value is logged as a named pair, and the class's ToString result is passed as the
        /// source.
        /// </summary>
        private void LogValues(string productId, string productNameValue, ProductType productTypeValue)
        {
            KeyValuePair<string, string> entityIdEntry = new KeyValuePair<string, string>("EntityId", productId);
            KeyValuePair<string, string> productNameEntry = new KeyValuePair<string, string>("ProductName", productNameValue);
            KeyValuePair<string, string> productTypeEntry = new KeyValuePair<string, string>("ProductType", productTypeValue.ToString());
            KeyValuePair<string, string> territoryEntry = new KeyValuePair<string, string>("Territory", this.StoreSettings.Configuration.Territory);
            ClientLogger.LogInfoAsync("EntityId is null or whitespace.", ClientLogCategory.Service, ToString(), entityIdEntry, productNameEntry, productTypeEntry, territoryEntry);

        }

        /// <summary>
        /// Album downloads are looked up by artist and name. Track downloads are looked up by the
        /// album name they came from, their sequence, their name and their duration multiplied by
        /// 1000, so 215 is passed as 215000. Nothing happens when no match is found.
        /// </summary>
        private void NavigateToMediaLibrary(IDownload existingDownload)
        {
            IAlbum albumForDownload;

            if (existingDownload.IsAlbum)
            {
                albumForDownload = this.MediaLibrary.FindAlbumByMetadata(existingDownload.ArtistName, existingDownload.Name);
            }
            else
            {
                albumForDownload = this.MediaLibrary.FindAlbumByTrackMetadata(existingDownload.TakenFrom, existingDownload.Sequence, existingDownload.Name, existingDownload.Duration * 1000);
            }

            if (albumForDownload != null)
            {
                this.MediaNavigation.NavigateTo(albumForDownload);
            }
        }

        private void NotifyPaymentCancelled()
        {
            if (Product != null)
            {
                DownloadPipeline.NotifyPaymentCancelled(ConvertToDownloadableItem(Product));
            }
        }

        /// <summary>
        /// Builds a fresh list only on the first call, or when a refresh is pending and the network
        /// is available. The flag is cleared before rebuilding. The change is raised before the
        /// handler is attached and before Initialise runs, so the page-loaded handler is in place
        /// before the first fetch.
        /// </summary>
        private void OnInitialiseRecommendationsCommand()
        {
            // do not reload recommendations if already exist and no need to refresh
            if (Recommendations != null && !RefreshRecommendations)
            {
                return;
            }

            RecommendationsCommandInProgress = true;
            _refreshRecommendations = false;
            Recommendations = new RecommendationsVirtualisedList(_musicClientFactory, this.ApplicationDispatcher, EntityId);

            RaisePropertyChanged("Recommendations");

            Recommendations.PageLoaded += OnRecommendationsPageLoaded;
            Recommendations.Initialise();
        }

        /// <summary>
        /// Button index 0 confirms and hands the item to the pipeline. Any other answer, or none,
        /// ends the purchase.
        /// </summary>
        private void OnInitiatePurchaseResponse(IAsyncResult asyncResult)
        {
            int? response = this.MessageBox.EndShow(asyncResult);

            if (response.HasValue && response.Value == 0)
            {
                InitiatePurchaseAfterChecksPerformed();
            }
            else
            {
                IsPurchaseProductCommandInProgress = false;
            }
        }

        /// <summary>
        /// Finds the local album by the product's artist and name. It navigates only when a match
        /// exists.
        /// </summary>
        private void OnNavigateToProductCommand()
        {
            IAlbum albumForProduct = MediaLibrary.FindAlbumByMetadata(Product.ArtistName, Product.Name);
            if (albumForProduct != null)
            {
                MediaNavigation.NavigateTo(albumForProduct);
            }
        }

        /// <summary>
        /// Clears the pending flag before aborting, so the buy button is usable again after a
        /// failed sign-in.
        /// </summary>
        private void OnPerformSecureOperationFail()
        {
            this.IsPurchaseProductCommandInProgress = false;
            this.AbortSecureOperation();
        }

        /// <summary>
        /// If previews require sign-in, the entry is stored and an activation operation is started
        /// with anonymous state. On success it plays through PlayClipAfterSignIn, which dispatches
        /// to the UI. Without that requirement it plays at once, passing a list built freshly from
        /// Product.Tracks. After sign-in, Songs is used instead.
        /// </summary>
        private void OnPlayClipCommand(StoreProductDrilldownEntry entry)
        {
            if (this.PreviewModelFacade.RequiresSignin)
            {
                this._entry = entry;

                IUserOperation operation = this.NmuUserOperationFactory.CreateNmuActivationStoreOperation(AccountStateRequirement.Anonymous, async info =>
                {
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        this.PlayClipAfterSignIn();
                    });
                });

                this.FeatureInjection.AccountInstance.ToStateAsync(operation);
            }
            else
            {
                PreviewModelFacade.PlayClip(entry, _productType, ConvertToStoreProductDrilldownEntryList(Product.Tracks));
            }
        }

        /// <summary>
        /// Both the success and the failure callbacks play all clips, so the preview is attempted
        /// whether or not activation completes.
        /// </summary>
        private void OnPlayProductClipCommand()
        {
            if (this.PreviewModelFacade.RequiresSignin)
            {
                IUserOperation operation = this.NmuUserOperationFactory.CreateNmuActivationStoreOperation(AccountStateRequirement.Anonymous, async info =>
                {
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        this.PlayProductClipAfterSignIn();
                    });
                }, onFailure: async () =>
                {
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        this.PlayProductClipAfterSignIn();
                    });
                });

                this.FeatureInjection.AccountInstance.ToStateAsync(operation);
            }
            else
            {
                this.PreviewModelFacade.PlayClips(Songs, this._productType);
            }
        }

        /// <summary>
        /// After the re-entry guard, a collection with failed downloads is sent to the download
        /// manager. An existing download for the item is inspected next: an inactive album entry or
        /// a cancelled download is removed and the purchase continues, while any other existing
        /// download sends the user to the library if complete, or to the manager otherwise. A
        /// single-track collection also checks for a download whose parent is this collection. Only
        /// then is sign-in requested with PurchaseProductAfterSignIn as the continuation.
        /// </summary>
        private void OnPurchaseProductCommand(Product storeItem)
        {
            if (IsPurchaseProductCommandInProgress)
            {
                return;
            }

            if (IsProductCollection(storeItem) && AlbumContainsFailedDownloads)
            {
                PreviewModelFacade.Stop();
                Navigation.NavigateTo("/Pages/DownloadManager/DownloadManager.xaml");
                return;
            }

            // Looks up by the item's own id. A track bought from an album page finds the track's
            // download, not the album's.
            IDownload existingDownload = DownloadPipeline.GetDownloadForId(storeItem.Id);

            if (existingDownload != null)
            {
                if (existingDownload.IsAlbum && !this.DownloadPipeline.AlbumIsInProgress(storeItem.Id))
                {
                    // removes redundant data when only the song start research and album isn't currently active
                    this.DownloadPipeline.Remove(existingDownload);
                }
                else if (existingDownload.DownloadState.IsCancelledState())
                {
                    this.DownloadPipeline.Remove(existingDownload);

                    this.TryRemoveStaleAlbum(storeItem);
                }
                else
                {
                    if (existingDownload.DownloadState == DownloadState.Complete)
                    {
                        NavigateToMediaLibrary(existingDownload);
                    }
                    else
                    {
                        Navigation.NavigateTo("/Pages/DownloadManager/DownloadManager.xaml");
                    }

                    return;
                }
            }
            else
            {
                // A collection with one track can be represented in the pipeline by that track
                // alone, so its download is found by ParentEntityId instead of by the collection's
                // id.
                if (this.IsProductCollection(storeItem) && storeItem.TrackCount == 1)
                {
                    existingDownload = this.DownloadPipeline.Downloads.FirstOrDefault(x => x.ParentEntityId == storeItem.Id);

                    if (existingDownload != null)
                    {
                        if (existingDownload.DownloadState == DownloadState.Complete)
                        {
                            this.NavigateToMediaLibrary(existingDownload);
                        }
                        else
                        {
                            this.Navigation.NavigateTo("/Pages/DownloadManager/DownloadManager.xaml");
                        }

                        return;
                    }
                }

                TryRemoveStaleAlbum(storeItem);
            }

            // purchase, do not perform the already downloaded checks if we're an item to purchase (i.e. price is null)
            if (!ShouldShowStoreModel.ShouldShowNmuStore && storeItem.Price == null)
            {
                return;
            }

            // Stored before the asynchronous account operation, because the continuation has no
            // other way to know which item and territory started it.
            this._itemToPurchase = storeItem;
            this._purchaseInitTerritory = this.ApplicationCulture.Territory;
            this.IsPurchaseProductCommandInProgress = true;

            // SignIn is required for purchases, whereas previews ask only for Anonymous. Failure
            // runs on a background task and clears the flag before aborting.
            IUserOperation operation = this.NmuUserOperationFactory.CreateNmuActivationStoreOperation(AccountStateRequirement.SignIn, this.PurchaseProductAfterSignIn, onFailure: async () =>
                {
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        this.OnPerformSecureOperationFail();
                    });
                });

            this.FeatureInjection.AccountInstance.ToStateAsync(operation);
        }

        /// <summary>
        /// Runs after every page fetch, not only the first. The list count is zero when the first
        /// page failed or the service returned no results, and that case marks the list for
        /// rebuilding on the next command.
        /// </summary>
        private void OnRecommendationsPageLoaded()
        {
            RecommendationsCommandInProgress = false;

            if (Recommendations.Count == 0)
            {
                // if list is empty then refresh it on next navigation / command
                _refreshRecommendations = true;

                RaisePropertyChanged("Recommendations");
                RaisePropertyChanged("RecommendationsNoResults");
            }
        }

        private void OnStopClipPlayback()
        {
            PreviewModelFacade.Stop();
        }

        private void OnStoreSearchNavigateCommand(string searchTerm)
        {
            SearchNavigation.SearchFor(searchTerm);
        }

        /// <summary>
        /// Runs on the UI thread. It unwinds the back stack to the main page, so the purchase is
        /// abandoned after a territory change.
        /// </summary>
        private void OnTerritoryChangeGoBackClose(IAsyncResult result)
        {
            this.ApplicationDispatcher.UiDispatch(() =>
            {
                Navigation.RemoveBackEntryUntil("/Pages/Main/MainPage.xaml", "/Pages/Main/MainPage.xaml");
            });
        }

        /// <summary>
        /// Called from a background task after sign-in, so it dispatches to the UI. It plays the
        /// entry stored in _entry against Songs.
        /// </summary>
        private void PlayClipAfterSignIn()
        {
            this.ApplicationDispatcher.UiDispatch(() =>
            {
                PreviewModelFacade.PlayClip(_entry, _productType, Songs);
            });
        }

        /// <summary>
        /// Called from a background task and does not dispatch. It relies on PreviewModelFacade for
        /// any thread handling.
        /// </summary>
        private void PlayProductClipAfterSignIn()
        {
            PreviewModelFacade.PlayClips(Songs, _productType);
        }

        /// <summary>
        /// When the pipeline knows this collection, every flag is read from it, and the buy button
        /// shows only if the collection is not downloading, not complete and has no failures. A
        /// pending purchase ends once payment failed or was cancelled, or the collection is
        /// downloading or complete. Otherwise the flags are cleared, and the button shows in the
        /// NMU store, or when no product is loaded, or when the product has a price.
        /// </summary>
        private void PopulateAlbumDownloadStatus()
        {
            if (DownloadPipeline.Contains(EntityId))
            {
                CollectionIsDownloading = DownloadPipeline.AlbumIsInProgress(EntityId);
                CollectionIsComplete = DownloadPipeline.AlbumIsComplete(EntityId);
                AlbumContainsFailedDownloads = DownloadPipeline.AlbumHasFailedDownloads(EntityId);

                bool paymentCancelled = this.DownloadPipeline.PaymentCancelled(EntityId);
                CollectionPaymentFailed = this.DownloadPipeline.PaymentFailed(EntityId);
                ShowCollectionBuyButton = !CollectionIsDownloading && !CollectionIsComplete && !AlbumContainsFailedDownloads;

                if (IsPurchaseProductCommandInProgress && (CollectionPaymentFailed || paymentCancelled || CollectionIsDownloading || CollectionIsComplete))
                {
                    this.IsPurchaseProductCommandInProgress = false;
                }
            }
            else
            {
                CollectionIsDownloading = false;
                CollectionIsComplete = false;
                AlbumContainsFailedDownloads = false;
                CollectionPaymentFailed = false;

                if (ShouldShowStoreModel.ShouldShowNmuStore)
                {
                    ShowCollectionBuyButton = true;
                }
                else
                {
                    ShowCollectionBuyButton = Product == null || (Product != null && Product.Price != null);
                }

                if (IsPurchaseProductCommandInProgress)
                {
                    // A pending purchase ends when no entry has a download still short of
                    // downloading or a terminal state. With no songs at all, All is true, so the
                    // flag is cleared.
                    if (Songs.Select(x => x.Download).All(x => x == null || x.DownloadState.IsFailureOrCancelledState() || x.DownloadState.IsADownloadState() || x.DownloadState == DownloadState.Complete))
                    {
                        this.IsPurchaseProductCommandInProgress = false;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each entry's download with the pipeline's current one, which may be null.
        /// Handlers are attached only when requested, because NavigatedFromHook removes them and
        /// NavigatedToHook re-adds them. The collection flags are recomputed afterwards.
        /// </summary>
        private void PopulateDownloadElements(bool attachEvents)
        {
            foreach (StoreProductDrilldownEntry song in Songs)
            {
                IDownload download = DownloadPipeline.GetDownloadForId(song.StoreSong.Id);

                song.Download = download;

                if (attachEvents && download != null)
                {
                    download.StateChanged += DownloadOnStateChanged;
                }
            }

            PopulateAlbumDownloadStatus();
        }

        /// <summary>
        /// A response counts as success only with status 200 and a result. A track page yields a
        /// single entry for the track itself, while an album or box yields one entry per track. A
        /// failure clears Product and goes back, using a specific error code for a 404 while the
        /// device has network, and the generic error handling otherwise.
        /// </summary>
        private void ProductCommandCompleted(Response<Product> response)
        {
            Product product;

            if (response.StatusCode != null && response.StatusCode == HttpStatusCode.OK && response.Result != null)
            {
                product = response.Result;

                if (!string.IsNullOrEmpty(this.ReferralId))
                {
                    // Not awaited. The async void method logs the affiliate event independently of
                    // the page load.
                    RecordAffiliateNavigationEventAsync(product.Id, this.ReferralId);
                }

                List<Product> songList = new List<Product>();

                // Assigned before entries are built, because CreateEntry reads Product to pass the
                // various-artists flag.
                Product = product;
                
                if (Product != null)
                {
                    ProductName = Product.Name;
                }

                if (product.Category == Category.Track)
                {
                    songList.Add(product);
                }
                else
                {
                    songList.AddRange(product.Tracks);
                }

                // This may run off the UI thread after ConfigureAwait(false), so the observable
                // collection and preview state are updated through the dispatcher.
                this.ApplicationDispatcher.UiDispatch(() =>
                {
                    Songs.AddRange(ConvertToStoreProductDrilldownEntryList(songList));
                    PopulateDownloadElements(false);
                    PreviewModelFacade.UpdateProductStatus(Songs, _productType);

                    IsProductCommandInProgress = false;
                });
            }
            else
            {
                Product = null;

                IsProductCommandInProgress = false;

                if (DeviceNetworkInformation.IsNetworkAvailable)
                {
                    if (response.StatusCode != null && response.StatusCode == HttpStatusCode.NotFound)
                    {
                        UnexpectedErrorGoBack("SPD_404");
                        return;
                    }
                }

                GenericErrorGoBack(response);
            }
        }

        /// <summary>
        /// Builds a private navigate-to event for the product, carrying only its id, the drilldown
        /// page address and the affiliate id. Exceptions cannot reach the caller because the method
        /// is async void.
        /// </summary>
        private async void RecordAffiliateNavigationEventAsync(string productId, string affiliateId)
        {
            var navigationEvent = await UserEventFactory.CreateUserEvent(true).ConfigureAwait(false);

            navigationEvent.Action = UserEventAction.NavigateTo;
            navigationEvent.Target = UserEventTarget.Product;
            navigationEvent.Visibility = UserEventVisibility.Private;
            navigationEvent.Product = new Product
            {
                Id = productId
            };
            navigationEvent.NavigateUri = "/Pages/Store/StoreProductDrilldown.xaml";
            navigationEvent.AffiliateId = affiliateId;

            MusicClientAnalytics.LogUserEvent(navigationEvent, true);
        }

        /// <summary>
        /// Continues the purchase only if the signed-in territory matches the one recorded at the
        /// start. The order is: downloaded check, then acknowledgement, then confirmation. A
        /// territory mismatch shows a message and leaves the page. A completed task is returned
        /// either way.
        /// </summary>
        private Task PurchaseProductAfterSignIn(IAccountInfo info)
        {
            if (info.Territory == this._purchaseInitTerritory)
            {
                this.ProductPurchaseModel.PerformDownloadedCheck(this._itemToPurchase.Id, () => this.AlreadyDownloadedAcknowledgement(this.ConfirmAndPurchaseProduct));
            }
            else
            {
                this.DoTerritoryChangedMessage();
            }

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Resets network availability only when both Songs and Recommendations already hold items.
        /// </summary>
        private void ResetFlags()
        {
            if (Songs != null && Songs.Any() && Recommendations != null && Recommendations.Any())
            {
                ResetNetworkAvailability();
            }
        }


        /// <summary>
        /// Applies only to collections that have a TakenFrom. The log line is written whenever that
        /// holds, but the download for TakenFrom is removed only if it has failed or been
        /// cancelled.
        /// </summary>
        private void TryRemoveStaleAlbum(Product storeItem)
        {
            // removes redundant data when a user starts search for a song and it fails due to certain reasons
            // which results in the propagation of a redlink, subsequently stopping access to the album download.
            if (storeItem != null && IsProductCollection(storeItem) && storeItem.TakenFrom != null)
            {
                this.ClientLogger.LogInfoAsync("Removing album from download pipeline", ClientLogCategory.Model, string.Empty);

                IDownload downloadForAlbum = DownloadPipeline.GetDownloadForId(storeItem.TakenFrom.Id);

                if (downloadForAlbum != null && downloadForAlbum.DownloadState.IsFailureOrCancelledState())
                {
                    DownloadPipeline.Remove(downloadForAlbum);
                }
            }
        }

        /// <summary>
        /// Produces one item per name in source order, all tagged with the given role.
        /// </summary>
        private IEnumerable<ICollaboratorItem> BuildCollaboratorItems(IEnumerable<string> items, Role role)
        {
            var collaboratorItems = new List<ICollaboratorItem>();
            foreach (var item in items)
            {
                collaboratorItems.Add(new CollaboratorItem { Name = item, Role = role });
            }

            return collaboratorItems;
        }

        /// <summary>
        /// Virtualised list of products similar to one product id. Pages are fetched on demand and
        /// item and notification updates are marshalled to the UI thread through the dispatcher.
        /// </summary>
        public sealed class RecommendationsVirtualisedList : VirtualisedListSource<Product>
        {
            private readonly IApplicationDispatcherService _dispatcher;

            private readonly IMusicClientFactory _musicClientFactory;

            private readonly string _productId;

            /// <summary>
            /// The page size is fixed at 25, and the total is capped at countLimit, 1000 unless the
            /// caller says otherwise.
            /// </summary>
            public RecommendationsVirtualisedList(
                IMusicClientFactory musicClientFactory,
                IApplicationDispatcherService dispatcher,
                string productId,
                int? countLimit = 1000)
                : base(25, countLimit)
            {
                _musicClientFactory = musicClientFactory;
                _dispatcher = dispatcher;
                _productId = productId;
            }

            public event Action PageLoaded;

            public event Action PageLoading;

            /// <summary>
            /// Each page asks for PageSize items starting at pageNumber times PageSize; page 2
            /// requests offset 50, count 25. Only page 0 sizes the container, using TotalResults
            /// when given, otherwise the count returned, or 0 on failure. PageLoaded is raised
            /// after the item writes are queued, possibly on a background thread.
            /// </summary>
            protected override async void FetchPage(int pageNumber)
            {
                RaisePageLoading();

                IMusicClient client = _musicClientFactory.Create();
                ListResponse<Product> result = await client.GetSimilarProductsAsync(_productId, pageNumber * PageSize, PageSize).ConfigureAwait(continueOnCapturedContext: false);

                if (pageNumber == 0)
                {
                    if (result.Succeeded)
                    {
                        // When the service gives no total, only the first page's count is used.
                        // For example, 18 returned items make an 18-item list.
                        InitialiseContainer(result.TotalResults ?? result.Result.Count, true);
                    }
                    else
                    {
                        InitialiseContainer(0, true);
                    }
                }

                PageRequestCompleted(pageNumber, result.Succeeded);

                if (result.Succeeded)
                {
                    _dispatcher.UiDispatch(() =>
                    {
                        // Items are written at their absolute positions, so page 1's first product
                        // lands at index 25.
                        int currentIndex = pageNumber * PageSize;
                        foreach (Product product in result.Result)
                        {
                            UpdateWithRealItem(currentIndex, product);
                            ++currentIndex;
                        }
                    });
                }

                RaisePageLoaded();
            }

            /// <summary>
            /// The base notification is deferred to the UI thread, because FetchPage continues on
            /// whatever thread the awaited request completes on.
            /// </summary>
            protected override void NotifyCollectionChanged()
            {
                _dispatcher.UiDispatch(NotifyCollectionChangedHook);
            }

            /// <summary>
            /// Captures the property name in the lambda so the base notification is raised on the
            /// UI thread with the same name.
            /// </summary>
            protected override void NotifyPropertyChanged(string propertyName)
            {
                _dispatcher.UiDispatch(() => NotifyPropertyChangedHook(propertyName));
            }

            /// <summary>
            /// Raised only when there are subscribers. OnRecommendationsPageLoaded is attached by
            /// the view model.
            /// </summary>
            private void RaisePageLoaded()
            {
                if (PageLoaded != null)
                {
                    PageLoaded();
                }
            }

            private void RaisePageLoading()
            {
                if (PageLoading != null)
                {
                    PageLoading();
                }
            }

            private void NotifyCollectionChangedHook()
            {
                base.NotifyCollectionChanged();
            }

            private void NotifyPropertyChangedHook(string propertyName)
            {
                base.NotifyPropertyChanged(propertyName);
            }
        }
    }
}
