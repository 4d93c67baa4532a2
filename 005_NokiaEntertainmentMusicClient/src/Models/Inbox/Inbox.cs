using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Notifications;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Types.Inbox;

namespace Nokia.Entertainment.Music.Client.Models.Inbox
{
    /// <summary>
    /// The user's inbox over the service's notification inbox. Only a signed-in user has one:
    /// for anyone else the count is 0 and nothing is fetched. Opening the inbox marks its
    /// messages seen, which clears the unread count and the app's badge.
    /// </summary>
    internal sealed class Inbox : NotifyPropertyChangedBase, IInbox
    {
        private const int PageSize = 20;
        private int _unreadMessageCount;

        public Inbox(IDispatcher dispatcher)
            : base(dispatcher)
        {
            Messages = new ObservableCollection<InboxMessage>();
        }

        [Inject]
        public IApplicationProgress ApplicationProgress { private get; set; }

        [Inject]
        public IAccount Account { private get; set; }

        [Inject]
        public INotificationManager NotificationManager { private get; set; }

        [Inject]
        public INotificationInbox NotificationInbox { private get; set; }

        public ObservableCollection<InboxMessage> Messages { get; private set; }

        public int UnreadMessageCount
        {
            get
            {
                return _unreadMessageCount;
            }

            private set
            {
                if (SetProperty(ref _unreadMessageCount, value))
                {
                    OnPropertyChanged("HasUnreadMessages");
                }
            }
        }

        public bool HasUnreadMessages
        {
            get { return _unreadMessageCount > 0; }
        }

        private bool HasInbox
        {
            get { return Account != null && Account.AccountState == AccountState.FullAccount && !string.IsNullOrEmpty(Account.Id); }
        }

        public async Task RefreshUnreadMessageCount()
        {
            if (!HasInbox)
            {
                await Dispatch.ToUi(() => UnreadMessageCount = 0);
                return;
            }

            try
            {
                int count = await NotificationInbox.GetUnreadMessageCountFromService();
                await Dispatch.ToUi(() => UnreadMessageCount = Math.Max(0, count));
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Unread message count not read: {0}", e.Message);
            }
        }

        public async Task LoadAsync()
        {
            if (!HasInbox)
            {
                return;
            }

            using (ApplicationProgress.Begin())
            {
                try
                {
                    await NotificationInbox.FetchMessages(PageSize, 0);
                    var messages = NotificationInbox.Messages;
                    await Dispatch.ToUi(() =>
                    {
                        Messages.Clear();
                        if (messages != null)
                        {
                            foreach (var message in messages)
                            {
                                Messages.Add(message);
                            }
                        }
                    });

                    NotificationInbox.MarkMessagesAsSeenLocal();
                    await NotificationInbox.MarkMessagesAsSeenRemote();
                    await Dispatch.ToUi(() => UnreadMessageCount = 0);
                    NotificationManager.ClearBadge();
                }
                catch (Exception e)
                {
                    Logger.Warning(this, "Inbox not loaded: {0}", e.Message);
                }
            }
        }

        public void ClearCache()
        {
            Messages.Clear();
        }
    }
}
