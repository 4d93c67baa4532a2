/*
 * Supplies inbox messages to a virtualised list one page of ten at a time, with an optional count
 * limit that defaults to 1000. A page request first clears the inbox's cached messages when it is
 * page zero. It fetches only when the account state check returns true, and sizes the container
 * from the inbox total on page zero. It then copies the filtered messages into slots on the UI
 * thread. Change notifications also go through the dispatcher, and PageLoading and PageLoaded
 * bracket each fetch.
 */
using System;
using System.Linq;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Music.Features.Notifications;
using Nokia.Music.Private.Types.Inbox;
using Nokia.Utilities.Collections;
using Nokia.Utilities.Phone.Application;

namespace Nokia.Media.MusicClient.ViewModels.Inbox
{
    public class InboxMessagesVirtualisedList : VirtualisedListSource<InboxMessage>
    {       
        private readonly IApplicationDispatcherService _dispatcher;
        private readonly INotificationInbox _notificationInbox;
        private readonly IFeatureInjection _featureInjection;

        public InboxMessagesVirtualisedList(IFeatureInjection featureInjection, INotificationInbox notificationInbox, IApplicationDispatcherService dispatcher, int? countLimit = 1000)
            : base(10, countLimit)
        {
            if (notificationInbox == null)
            {
                throw new ArgumentNullException("notificationInbox");
            }

            _notificationInbox = notificationInbox;
            
            if(dispatcher == null)
            {
                throw new ArgumentNullException("dispatcher");
            }

            _dispatcher = dispatcher;

            if (featureInjection == null)
            {
                throw new ArgumentException("featureInjection");
            }

            _featureInjection = featureInjection;
        }
        
        /// <summary>
        /// Runs as async void, so the base class cannot await it; completion is signalled through
        /// PageRequestCompleted and PageLoaded, and neither is reached when the account check
        /// returns false.
        /// </summary>
        protected async override void FetchPage(int pageNumber)
        {
            this.RaisePageLoading();

            if (pageNumber == 0)
            {
                _notificationInbox.Messages.Clear();
            }

            if (await _featureInjection.AccountInstance.ToStateAsync().ConfigureAwait(false))
            {
                // The offset is pageNumber * PageSize; for example, page 2 with PageSize 10
                // requests 10 messages starting at offset 20.
                await _notificationInbox.FetchMessages(PageSize, pageNumber * PageSize).ConfigureAwait(false);

                if (pageNumber == 0)
                {
                    // Only the first page sizes the container, and it uses the inbox's reported
                    // total rather than the number of messages fetched.
                    InitialiseContainer(_notificationInbox.TotalMessages, true);
                }

                PageRequestCompleted(pageNumber, true);

                // Snapshots the messages and drops Unknown types, so slot indexes count only known
                // messages; the loop below starts at slot 0 and covers the whole snapshot, not
                // just this page's offset.
                var workingMessages = _notificationInbox.Messages.ToArray().Where(x => x.Type != InboxMessageType.Unknown).ToArray();

                _dispatcher.UiDispatch(() =>
                {
                    for (int i = 0; i < workingMessages.Length; i++)
                    {
                        UpdateWithRealItem(i, workingMessages[i]);
                    }
                });

                this.RaisePageLoaded();
            }
        }

        public event Action PageLoaded;
        public event Action PageLoading;

        /// <summary>
        /// The private Internal helpers call the base implementations, so the dispatched call does
        /// not re-enter these overrides.
        /// </summary>
        protected override void NotifyCollectionChanged()
        {
            _dispatcher.UiDispatch(() => this.NotifyCollectionChangedInternal());
        }
        protected override void NotifyPropertyChanged(string propertyName)
        {
            _dispatcher.UiDispatch(() => this.NotifyPropertyChangedInternal(propertyName));
        }

        private void RaisePageLoaded()
        {
            if (this.PageLoaded != null)
            {
                this.PageLoaded();
            }
        }

        private void RaisePageLoading()
        {
            if (this.PageLoading != null)
            {
                this.PageLoading();
            }
        }

        private void NotifyCollectionChangedInternal()
        {
            base.NotifyCollectionChanged();
        }

        private void NotifyPropertyChangedInternal(string propertyName)
        {
            base.NotifyPropertyChanged(propertyName);
        }

        /// <summary>
        /// Tells the bound list its content changed (e.g. a page shown again re-binds to the current messages).
        /// </summary>
        public void ForceNotifyCollectionChanged()
        {
            this.NotifyCollectionChanged();
        }
    }
}
