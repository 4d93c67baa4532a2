namespace Nokia.Music.Private.Types.Inbox
{
    using Nokia.Music.Types;

    /// <summary>
    /// Specialized InboxMessage object for new releases
    /// </summary>
    public class ReleaseInboxMessage : InboxMessage
    {
        /// <summary>
        /// Initializes a new instance of the ReleaseInboxMessage class
        /// </summary>
        /// <param name="parent">InboxMessage instance to inherit from</param>
        public ReleaseInboxMessage(InboxMessage parent)
            : base (parent)
        {
        }

        /// <summary>
        /// Gets the type of inbox message this is
        /// </summary>
        public override InboxMessageType Type { get { return InboxMessageType.Release; } }

        /// <summary>
        /// Gets the product this inbox message is referring to
        /// </summary>
        public Product Release { get; internal set; }
    }
}
