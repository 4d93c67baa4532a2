namespace Nokia.Entertainment.Music.Client.ViewModels.Store
{
  using System;
  using System.Threading.Tasks;
  using System.Windows.Input;
  using Models.Analytics;
  using Models.Application;
  using Models.Payment;
  using Models.Radio.History;
  using Models.Store;
  using Nokia.Music;
  using Nokia.Music.Features.Platform;
  using Nokia.Music.Types;
  using Nokia.Payments.Products;
  using Commands;
  using PubSub;

  internal sealed class ProductPopupViewModel :
    ViewModelBase,
    IHandle<ProductPageOpenedEvent>
  {
    private IEventAggregator _eventAggregator;    
    private Product _activeAlbum;
    private bool _showActiveAlbum;
    private bool _hasSelectedTrack;
    private ICulture _culture;
    private int _selectedIndex;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProductPopupViewModel" /> class.
    /// </summary>
    /// <param name="dispatcher">The platform specific dispatcher.</param>
    public ProductPopupViewModel(IDispatcher dispatcher)
      : base(dispatcher)
    {
      GoToMoreFromArtistCommand = new DelegateCommand(OnGoToMoreFromArtistCommand);
      PurchaseAlbum = new DelegateCommand(OnPurchaseAlbum);
      PurchaseSong = new DelegateCommand<Product>(OnPurchaseSong);
    }

    /// <summary>
    /// Gets or sets the analytics client.
    /// </summary>
    [Inject]
    public IMusicAnalytics MusicAnalytics { private get; set; }

    [Inject]
    public ICulture Culture
    {
      private get { return _culture; }
      set
      {
        _culture = value;
        // Each assignment adds a handler and never removes one, so the culture keeps this instance
        // reachable and assigning twice raises the refresh twice.
        _culture.UserTerritoryChanged += CultureOnUserTerritoryChanged;
      }
    }

    [Inject]
    public IPaymentProcessor PaymentProcessor { private get; set; }

    [Inject]
    public IMusicClient MusicClient { private get; set; }

    /// <summary>
    /// Gets or sets the event aggregator which is providing pubsub model to ViewModels
    /// </summary>
    [Inject]
    public IEventAggregator EventAggregator
    {
      get { return _eventAggregator; }
      set
      {
        _eventAggregator = value;
        // Subscribing registers Handle for ProductPageOpenedEvent; a null aggregator is stored
        // without subscribing.
        if (value != null)
        {
          _eventAggregator.Subscribe(this);
        }
      }
    }

    /// <summary>
    /// Gets the command for showing more from the active album's artist.
    /// </summary>
    /// <value>
    /// The command for showing more from the artist.
    /// </value>
    public ICommand GoToMoreFromArtistCommand { get; private set; }

    /// <summary>
    /// Gets the command for purchasing the active album
    /// </summary>
    public ICommand PurchaseAlbum { get; private set; }

    /// <summary>
    /// Gets the command for purchasing a song
    /// </summary>
    public ICommand PurchaseSong { get; private set; }

    /// <summary>
    /// Occurs when [show album details].
    /// </summary>
    public event Action ShowAlbumDetails;

    /// <summary>
    /// Occurs when [hide album details].
    /// </summary>
    public event Action HideAlbumDetails;

    /// <summary>
    /// Gets the index of the selected.
    /// </summary>
    /// <value>The index of the selected.</value>
    public int SelectedIndex
    {
      get { return _selectedIndex; }

      private set { SetProperty(ref _selectedIndex, value); }
    }

    /// <summary>
    /// Gets the selected track.
    /// </summary>
    /// <value>
    /// The selected track.
    /// </value>
    public Product SelectedTrack
    {
      get
      {
        // Returns null while no album with tracks is loaded; otherwise SelectedIndex must be a
        // valid index into Tracks.
        if (ActiveAlbum != null && ActiveAlbum.Tracks != null && ActiveAlbum.Tracks.Count > 0)
        {
          return ActiveAlbum.Tracks[SelectedIndex];
        }

        return null;
      }
    }

    /// <summary>
    /// Gets the active album.
    /// </summary>
    /// <value>The active album.</value>
    public Product ActiveAlbum
    {
      get
      {
        return _activeAlbum;
      }

      private set
      {
        SetProperty(ref _activeAlbum, value);
      }
    }

    public bool ShowActiveAlbum
    {
      get
      {
        return _showActiveAlbum;
      }

      private set
      {
        SetProperty(ref _showActiveAlbum, value);
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance has selected track.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance has selected track; otherwise, <c>false</c>.
    /// </value>
    public bool HasSelectedTrack
    {
      get
      {
        return _hasSelectedTrack;
      }
      set
      {
        SetProperty(ref _hasSelectedTrack, value);
      }
    }

    /// <summary>
    /// Handles the specified message.
    /// </summary>
    /// <param name="message">The message.</param>
    public async void Handle(ProductPageOpenedEvent message)
    {
      if (!string.IsNullOrWhiteSpace(message.ProductId))
      {
        await ShowAsActiveAlbum(message);        
      }
    }

    /// <summary>
    /// Hides the album details.
    /// </summary>
    public void FireHideAlbumDetails()
    {
      // The flag is cleared synchronously so repeated calls raise HideAlbumDetails only once per
      // shown album.
      if (ShowActiveAlbum)
      {
        ShowActiveAlbum = false;
        Dispatch.ToUiLazy(() =>
        {
          if (HideAlbumDetails != null)
          {
            HideAlbumDetails();
          }
        });
      }
    }

    private void OnGoToMoreFromArtistCommand()
    {
      if (ActiveAlbum == null || string.IsNullOrWhiteSpace(ActiveAlbum.ArtistName))
      {
        return;
      }

      // The popup is hidden before navigating so it does not cover the artist page.
      FireHideAlbumDetails();

      OnGoToMoreFromArtistCommandCore(null, ActiveAlbum.ArtistName, null);

      MusicAnalytics.LogAction(AnalyticsEventType.ArtistNameSelected, ActiveAlbum.ArtistName, false);
    }

    /// <summary>
    /// Ignored when the product lacks an id or artist name, since the payment media needs both.
    /// </summary>
    private async void OnPurchaseSong(Product mediaItem)
    {
      if (mediaItem == null ||
        string.IsNullOrWhiteSpace(mediaItem.Id) ||
        string.IsNullOrWhiteSpace(mediaItem.ArtistName))
      {
        return;
      }

      // Hides the popup and the radio history before the payment flow starts so neither stays on
      // top of it.
      CloseOverlays();

      // Any territory other than "us", compared case-insensitively, marks the buyer as outside the
      // US; an empty or null territory also counts as outside.
      var isEnduserOutsideOfUsa = string.Compare(Culture.Territory, "us", StringComparison.OrdinalIgnoreCase) !=
                                  0;

      await PaymentProcessor.TakePaymentAsync(new Media(mediaItem.Id, isEnduserOutsideOfUsa)
      {
        Artist = mediaItem.ArtistName,
      });
    }

    private async void OnPurchaseAlbum()
    {
      if (ActiveAlbum == null ||
        string.IsNullOrWhiteSpace(ActiveAlbum.Id) ||
        string.IsNullOrWhiteSpace(ActiveAlbum.ArtistName))
      {
        return;
      }

      CloseOverlays();

      var isEnduserOutsideOfUsa = string.Compare(Culture.Territory, "us", StringComparison.OrdinalIgnoreCase) !=
                                  0;

      await PaymentProcessor.TakePaymentAsync(new Media(ActiveAlbum.Id, isEnduserOutsideOfUsa)
      {
        Artist = ActiveAlbum.ArtistName,
      });
    }

    /// <summary>
    /// Shows the album.
    /// </summary>
    /// <param name="productPurchaseArgs">The <see cref="ProductPageOpenedEvent" /> instance containing the event data.</param>
    public async Task ShowAsActiveAlbum(ProductPageOpenedEvent productPurchaseArgs)
    {
      // Only one album is shown at a time; a new product page is ignored until
      // FireHideAlbumDetails resets ShowActiveAlbum.
      if (string.IsNullOrWhiteSpace(productPurchaseArgs.ProductId) || ShowActiveAlbum)
      {
        return;
      }

      // Keeps the application progress indicator active for the whole fetch, including the second
      // request for a parent album.
      using (ApplicationProgress.Begin("ShowAsActiveAlbum"))
      {
        await SetActiveAlbum(productPurchaseArgs);

        // Set only after the album load finishes, so a failed or empty load still marks the popup
        // as shown and blocks further opens until it is hidden.
        ShowActiveAlbum = true;

        if (ShowAlbumDetails != null)
        {
          Dispatch.ToUiLazy(() => ShowAlbumDetails());
        }
      }
    }

    private async Task SetActiveAlbum(ProductPageOpenedEvent productPurchasedArgs)
    {
      string productId = null;

      if (string.IsNullOrEmpty(productPurchasedArgs.ProductId))
      {
        return;
      }

      productId = productPurchasedArgs.ProductId;
      
      string trackId = string.Empty;

      var productResponse = await MusicClient.GetProductAsync(productId);

      Response<Product> productResponseResult;

      productResponseResult = productResponse;

      if (productResponseResult.Succeeded && productResponseResult.Result != null)
      { 
        var product = productResponseResult.Result;

        // A non-null TakenFrom means the opened product is a track; the parent album is fetched
        // instead and the original id is kept as the track to mark.
        if (product.TakenFrom != null)
        {
          trackId = productId;

          productResponse = await MusicClient.GetProductAsync(product.TakenFrom.Id);

          productResponseResult = productResponse;
          // If the parent album cannot be loaded, ActiveAlbum and the selection stay as they were
          // from the previous product.
          if (!productResponseResult.Succeeded || productResponseResult.Result == null)
          {
            return;
          }

          product = productResponseResult.Result;
        }

        if (product != null)
        {
          // When the album has no track list, HasSelectedTrack and SelectedIndex keep their
          // previous values.
          if (product.Tracks != null)
          {
            if (!string.IsNullOrWhiteSpace(trackId))
            {
              // FindIndex returns -1 when the opened track is not on the album; SelectedTrack
              // would then index with -1 and throw, yet HasSelectedTrack is still set true.
              this.SelectedIndex = product.Tracks.FindIndex((x) => x.Id == trackId);
              this.HasSelectedTrack = true;
            }
            else
            {
              this.HasSelectedTrack = false;
            }
          }

          this.ActiveAlbum = product;
        }
      }      
    }            

    private void CloseOverlays()
    {
      FireHideAlbumDetails();
      EventAggregator.Publish(new RadioHistoryClosedEvent());
    }

    /// <summary>
    /// Cultures the on user territory changed.
    /// </summary>
    private void CultureOnUserTerritoryChanged()
    {
      var activeAlbum = ActiveAlbum;

      ActiveAlbum = null;
      // Clearing then restoring forces two change notifications, so bindings re-read the album
      // (and any territory-dependent values) after the territory changes; assigning the same
      // reference once would be swallowed by SetProperty.
      ActiveAlbum = activeAlbum;
    }
  }
}
