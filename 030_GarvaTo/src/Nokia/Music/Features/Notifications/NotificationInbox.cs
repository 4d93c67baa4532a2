using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Inbox;

namespace Nokia.Music.Features.Notifications
{
    /// <summary>
    /// The signed-in user's message inbox on the music service: pages of messages, the unread
    /// count, and marking them seen. Messages stay as last fetched until the next fetch.
    /// </summary>
    public sealed class NotificationInbox : INotificationInbox
    {
        private readonly IMusicClient _musicClient;
        private readonly IAccount _account;
        private readonly Platform.IDispatcher _dispatcher;
        private int _unreadMessageCount;

        public NotificationInbox(IMusicClient musicClient, IAccount account, Platform.IDispatcher dispatcher)
        {
            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }

            _musicClient = musicClient;
            _account = account;
            _dispatcher = dispatcher;
            Messages = new List<InboxMessage>();
        }

        public event EventHandler MessagesUpdated;

        public List<InboxMessage> Messages { get; set; }

        public int UnreadMessageCount
        {
            get { return _unreadMessageCount; }
        }

        public int TotalMessages { get; private set; }

        public async Task FetchMessages(int pageSize = 10, int startIndex = 0)
        {
            var response = await _musicClient.GetInboxMessagesAsync(pageSize, startIndex);
            if (response == null || !response.Succeeded)
            {
                Logger.Warning(this, "Inbox messages not fetched: {0}", response != null ? response.StatusCode.ToString() : "no response");
                return;
            }

            var messages = response.Result != null ? response.Result.ToList() : new List<InboxMessage>();
            Messages = startIndex == 0 ? messages : Messages.Concat(messages).ToList();
            TotalMessages = response.TotalResults ?? Messages.Count;
            _unreadMessageCount = Messages.Count(x => !x.Read);
            RaiseMessagesUpdated();
        }

        public async Task<int> GetUnreadMessageCountFromService()
        {
            var response = await _musicClient.GetInboxUnreadCountAsync();
            if (response != null && response.Succeeded)
            {
                _unreadMessageCount = response.Result;
            }

            return _unreadMessageCount;
        }

        public async Task MarkMessagesAsSeenRemote()
        {
            var response = await _musicClient.MarkInboxSeenAsync();
            if (response == null || !response.Succeeded)
            {
                Logger.Warning(this, "Inbox not marked seen on the service");
            }
        }

        public void MarkMessagesAsSeenLocal()
        {
            foreach (var message in Messages)
            {
                message.Read = true;
            }

            _unreadMessageCount = 0;
            RaiseMessagesUpdated();
        }

        private void RaiseMessagesUpdated()
        {
            var handler = MessagesUpdated;
            if (handler == null)
            {
                return;
            }

            if (_dispatcher != null)
            {
                _dispatcher.ToUi(() => handler(this, EventArgs.Empty));
            }
            else
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
