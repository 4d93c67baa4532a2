/*
 * Holds a list of inbox messages that belong together as one group.
 */
using System.Collections.Generic;
using Nokia.Music.Private.Types.Inbox;

namespace Nokia.Entertainment.Music.Client.Models.Inbox
{
    public class InboxMessageGroup
    {
        public List<InboxMessage> Items { get; set; }
    }
}
