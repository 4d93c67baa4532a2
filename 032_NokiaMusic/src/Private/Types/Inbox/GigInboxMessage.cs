/*
 * An inbox message about one event, built from an already-parsed base message. MessageFactory
 * fills in the start time, ticket flag and event name through the internal setters.
 */
using System;

namespace Nokia.Music.Private.Types.Inbox
{
    public class GigInboxMessage : InboxMessage
    {
        public GigInboxMessage(InboxMessage parent)
            : base(parent)
        {
        }

        public override InboxMessageType Type
        {
            get { return InboxMessageType.Gig; }
        }

        public DateTime StartTime { get; internal set; }

        public bool HasTickets { get; internal set; }
        
        public string EventName { get; internal set; }
    }
}
