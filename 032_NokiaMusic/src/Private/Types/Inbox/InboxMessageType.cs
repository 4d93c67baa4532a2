/*
 * Kinds of inbox message, each given an explicit numeric value.
 */
namespace Nokia.Music.Private.Types.Inbox
{
    public enum InboxMessageType
    {
        Release = 0,
        Gig = 1,
        Unknown = 2,
        Gigs = 3,
        Error = 4
    }
}
