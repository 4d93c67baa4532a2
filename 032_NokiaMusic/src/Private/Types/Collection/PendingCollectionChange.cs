using System;

namespace Nokia.Music.Private.Types.Collection
{
    /// <summary>
    /// A change to the user's collection made on the device and not yet sent to the service:
    /// which items, added or removed, and when.
    /// </summary>
    public sealed class PendingCollectionChange
    {
        /// <summary>
        /// Gets or sets the id of the stored change (0 until stored).
        /// </summary>
        public int DatabaseId { get; set; }

        public DateTime Timestamp { get; set; }

        public CollectionAction Action { get; set; }

        public string[] ItemIds { get; set; }
    }
}
