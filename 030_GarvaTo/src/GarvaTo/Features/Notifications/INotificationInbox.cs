/*
 * Inbox model that fetches messages in pages, tracks unread and total counts, and raises
 * MessagesUpdated. It marks messages as seen either locally or on the service.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Inbox;
using System;

namespace GarvaTo.Features.Notifications
{
    public interface INotificationInbox
    {
        event EventHandler MessagesUpdated;
        List<InboxMessage> Messages { get; set; }
        int UnreadMessageCount { get; }
        int TotalMessages { get; }
        /// <summary>
        /// With the defaults, it fetches ten messages starting at index zero.
        /// </summary>
        Task FetchMessages(int pageSize = 10, int startIndex = 0);
        Task<int> GetUnreadMessageCountFromService();
        Task MarkMessagesAsSeenRemote();
        void MarkMessagesAsSeenLocal();
    }
}
