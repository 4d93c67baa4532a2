/*
 * Wraps an already-parsed inbox message so that its type reads Gigs; it adds no fields of its own.
 */
namespace Nokia.Music.Private.Types.Inbox
{
    public class GigsInboxMessage : InboxMessage
    {
        public GigsInboxMessage(InboxMessage parent)
            : base(parent)
        {
        }

        public override InboxMessageType Type
        {
            get { return InboxMessageType.Gigs; }
        }
    }
}
