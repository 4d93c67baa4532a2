/*
 * Inbox of messages, fetched in pages: by default 10 items starting at index 0. It keeps local
 * unread and total counts, can fetch the unread count from the service, marks messages as seen
 * remotely and locally as separate steps, and raises an event on updates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Inbox;

namespace Nokia.Music.Features.Notifications
{
    public interface INotificationInbox
    {
        event EventHandler MessagesUpdated;

        List<InboxMessage> Messages { get; set; }

        int UnreadMessageCount { get; }

        int TotalMessages { get; }

        Task FetchMessages(int pageSize = 10, int startIndex = 0);

        Task<int> GetUnreadMessageCountFromService();

        Task MarkMessagesAsSeenRemote();

        void MarkMessagesAsSeenLocal();
    }
}
