using System;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Payment;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Radio.History;
using Nokia.Entertainment.Music.Client.Models.Store;
using Nokia.Entertainment.Music.Client.PubSub;
using Nokia.Music.Features.Platform;
using Nokia.Payments.Products;

namespace Nokia.Entertainment.Music.Client.ViewModels.Radio
{
    /// <summary>
    /// Shows the list of tracks heard on the radio and starts a purchase of one of them; visibility
    /// follows the opened and closed events.
    /// </summary>
    internal sealed class RadioHistoryViewModel : ViewModelBase, IHandle<RadioHistoryOpenedEvent>, IHandle<RadioHistoryClosedEvent>, IHandle
    {
        private IEventAggregator _eventAggregator;

        private bool _showRadioHistory;

        ///<summary>
        /// Initializes a new instance of the <see cref="RadioHistoryViewModel" /> class.
        ///</summary>
        public RadioHistoryViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            PurchaseTrackCommand = new DelegateCommand<RadioHistoryItem>(OnPurchaseTrackCommand);
        }

        /// <summary>
        /// Gets or sets the event aggregator.
        /// </summary>
        /// <value>
        /// The event aggregator.
        /// </value>
        [Inject]
        public IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            // Subscribing here means the view model receives the radio history events as soon as
            // the aggregator is injected. Setting null clears the field but does not unsubscribe
            // from an earlier aggregator.
            set
            {
                _eventAggregator = value;
                if (value != null)
                {
                    _eventAggregator.Subscribe(this);
                }
            }
        }

        /// <summary>
        /// Gets or sets the music analytics.
        /// </summary>
        /// <value>
        /// The music analytics.
        /// </value>
        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>
        /// The culture.
        /// </value>
        [Inject]
        public ICulture Culture { private get; set; }

        /// <summary>
        /// Gets or sets the payment processor.
        /// </summary>
        /// <value>
        /// The payment processor.
        /// </value>
        [Inject]
        public IPaymentProcessor PaymentProcessor { private get; set; }

        /// <summary>
        /// Gets or sets the radio history.
        /// </summary>
        /// <value>
        /// The radio history.
        /// </value>
        [Inject]
        public IRadioHistory RadioHistory { get; set; }

        /// <summary>
        /// Gets the purchase track command.
        /// </summary>
        public ICommand PurchaseTrackCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [show radio history].
        /// </summary>
        /// <value>
        /// true if [show radio history]; otherwise, false.
        /// </value>
        public bool ShowRadioHistory
        {
            get { return _showRadioHistory; }
            set { SetProperty(ref _showRadioHistory, value, "ShowRadioHistory"); }
        }

        public void Handle(RadioHistoryClosedEvent message)
        {
            ShowRadioHistory = false;
        }

        public void Handle(RadioHistoryOpenedEvent message)
        {
            OnShowRadioHistory();
        }

        /// <summary>
        /// Nothing is published or logged unless the track has both a store id and an album id, so
        /// items without a store match open no product page.
        /// </summary>
        public void ShowProductDetails(RadioHistoryItem radioTrack)
        {
            if (string.IsNullOrWhiteSpace(radioTrack.StoreId) || string.IsNullOrWhiteSpace(radioTrack.AlbumId))
            {
                return;
            }

            var productPageOpenedEvent = new ProductPageOpenedEvent
                {
                    ProductId = radioTrack.StoreId
                };

            EventAggregator.Publish(productPageOpenedEvent);

            // The action is logged only after the product page event is published.
            MusicAnalytics.LogAction(AnalyticsEventType.DownloadTrackButtonClicked, radioTrack.StoreId, false);
        }

        private void OnShowRadioHistory()
        {
            ShowRadioHistory = true;
        }

        /// <summary>
        /// The history is hidden before the payment starts so it does not stay open over the
        /// payment flow.
        /// </summary>
        private async void OnPurchaseTrackCommand(RadioHistoryItem historyItem)
        {
            ShowRadioHistory = false;
            // Any territory other than "us", compared case-insensitively, counts as an
            // international purchase, so "US" and "Us" are both domestic.
            bool internationalPurchase = string.Compare(Culture.Territory, "us", StringComparison.OrdinalIgnoreCase) != 0;
            var media = new Media(historyItem.StoreId, internationalPurchase) {Artist = historyItem.ArtistName};

            await PaymentProcessor.TakePaymentAsync(media);
        }
    }
}
