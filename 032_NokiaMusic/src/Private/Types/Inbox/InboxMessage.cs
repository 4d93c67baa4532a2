namespace Nokia.Music.Private.Types.Inbox
{
    using System;
    using System.Collections.Generic;
    using Nokia.Music.Types;

    /// <summary>
    /// Base inbox message type
    /// </summary>
    public class InboxMessage
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public InboxMessage()
        {
        }

        /// <summary>
        /// Copy constructor for super classes
        /// </summary>
        /// <param name="parent">Parent this object should inherit from</param>
        public InboxMessage(InboxMessage parent)
        {
            // This copy is shallow: the Thumbnails dictionary and Source are shared with the
            // parent, so changing one message changes the other.
            Id = parent.Id;
            Date = parent.Date;
            Read = parent.Read;
            TitleText = parent.TitleText;
            BodyText = parent.BodyText;
            DeepLink = parent.DeepLink;
            WebLink = parent.WebLink;
            Thumbnails = parent.Thumbnails;
            Source = parent.Source;
        }

        /// <summary>
        /// Gets the type of inbox message we have
        /// </summary>
        public virtual InboxMessageType Type
        {
            // Subclasses override this value; the base message reports Unknown.
            get { return InboxMessageType.Unknown; }
        }

        /// <summary>
        /// Gets or sets a GUID for this message
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the UTC date and time for when this message was recevied from the service
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets a value indicating this message has been read
        /// </summary>
        public bool Read { get; set; }

        /// <summary>
        /// Gets or sets an optional message title
        /// </summary>
        public string TitleText { get; set; }

        /// <summary>
        /// Gets or sets the body of the message
        /// </summary>
        public string BodyText { get; set; }

        /// <summary>
        /// Gets or sets a relative uri, understood by the client that specifies a
        /// location that needs to be opened/navigated to
        /// </summary>
        public Uri DeepLink { get; set; }

        /// <summary>
        /// Gets or sets an absolute uri that specifies a website that should
        /// be navigated to when the user presses the message
        /// </summary>
        public Uri WebLink { get; set; }

        /// <summary>
        /// Gets or sets the thumbnails for this inbox message
        /// </summary>
        public Dictionary<string, Uri> Thumbnails { get; set; }

        /// <summary>
        /// Gets or sets the origin of this message. This can be null if the origin
        /// is not a concrete entity like a product or artist
        /// </summary>
        public MusicItem Source { get; set; }
    }
}
