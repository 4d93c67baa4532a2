/*
 * Backs the inbox screen. LoadData empties the cached inbox, reloads it through the injected
 * IInbox, and then raises InboxLoaded so the UI can show the results. When a message is chosen
 * through InboxItemSelectedCommand, its type decides the outcome. A release publishes a product
 * page event, a gig navigates to the artist's gigs, and an unknown message follows its deep link
 * or web link. Services arrive by property injection after construction, so they are unavailable
 * inside the constructor.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Image;
using Nokia.Entertainment.Music.Client.Models.Inbox;
using Nokia.Entertainment.Music.Client.Models.Store;
using Nokia.Entertainment.Music.Client.Models.Tasks;
using Nokia.Entertainment.Music.Client.PubSub;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Protocol;
using Nokia.Music.Private.Types.Inbox;
using Nokia.Entertainment.Music.Client.Models.Radio;

namespace Nokia.Entertainment.Music.Client.ViewModels.Inbox
{
    internal sealed class InboxViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for InboxLoaded; it is false from ClearInbox until a load finishes.
        /// </summary>
        private bool _inboxLoaded;

        [Inject]
        public IArtistImageProvider ArtistImageProvider { get; set; }

        [Inject]
        public IInbox Inbox { get; set; }

        [Inject]
        public IEventAggregator EventAggregator { private get; set; }

        [Inject]
        public IProtocolRedirector ProtocolRedirector { private get; set; }

        [Inject]
        public ILauncher Launcher { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        public ICommand InboxItemSelectedCommand { get; private set; }

        public bool InboxLoaded
        {
            get
            {
                return _inboxLoaded;
            }

            private set
            {
                // The name string must match the property name for bindings to pick up the change.
                SetProperty(ref _inboxLoaded, value, "InboxLoaded");
            }
        }

        public InboxViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            // The command is typed to InboxMessage, so the bound parameter must be an inbox
            // message.
            InboxItemSelectedCommand = new DelegateCommand<InboxMessage>(OnInboxItemSelectedCommand);
        }

        public override void LogSnapView(string callingType)
        {
            base.LogSnapView(callingType);

            MusicAnalytics.LogAction(AnalyticsEventType.SnapViewActivated, callingType, false);
        }

        public async Task LoadData()
        {
            // Clearing first keeps stale messages from showing and holds InboxLoaded at false
            // during the load. If LoadAsync throws, InboxLoaded stays false.
            ClearInbox();
            await Inbox.LoadAsync();
            InboxLoaded = true;
        }

        private void OnInboxItemSelectedCommand(InboxMessage message)
        {
            // Gig and Gigs share the artist page path. Error messages are deliberately ignored,
            // and any other enum value throws ArgumentOutOfRangeException.
            switch (message.Type)
            {
                case InboxMessageType.Release:
                    ShowProductPage(message);
                    break;
                case InboxMessageType.Gig:
                case InboxMessageType.Gigs:
                    NavigateToArtistPage(message);
                    break;
                case InboxMessageType.Unknown:
                    HandleLink(message);
                    break;
                case InboxMessageType.Error:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private async void HandleLink(InboxMessage message)
        {
            // A deep link wins over a web link when both exist; a message with neither does
            // nothing.
            if (message.DeepLink != null)
            {
                ProtocolRedirector.Redirect(message.DeepLink);
            }
            else if (message.WebLink != null)
            {
                await Launcher.LaunchUriAsync(message.WebLink);
            }
        }

        private void NavigateToArtistPage(InboxMessage message)
        {
            // Navigates using the message source's id and name, asking the artist page to scroll
            // to its gigs section.
            OnGoToMoreFromArtistCommandCore(message.Source.Id, message.Source.Name, TransitionConstants.ScrollToGigs);
        }

        private void ShowProductPage(InboxMessage message)
        {
            if (message.Type != InboxMessageType.Release)
            {
                return;
            }

            // A Release-typed message that is not a ReleaseInboxMessage is silently ignored,
            // because the release id is needed.
            var releaseInboxMessage = message as ReleaseInboxMessage;

            if (releaseInboxMessage == null)
            {
                return;
            }

            ProductPageOpenedEvent productPageOpenedEvent = new ProductPageOpenedEvent { ProductId = releaseInboxMessage.Release.Id };

            // The view model does not navigate itself; it publishes the event for whichever
            // subscriber opens the product page.
            EventAggregator.Publish(productPageOpenedEvent);
        }

        private void ClearInbox()
        {
            this.Inbox.ClearCache();
            InboxLoaded = false;
        }
    }
}
