using System;

namespace Nokia.Media.MusicClient.Models.PlayHistory
{
    /// <summary>
    /// Used to store usersettings of the last played items.
    /// </summary>
    public class LastPlayedItem
    {
        #region public properties 

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        public string Container { get; set; }

        /// <summary>
        /// Gets or sets the type of the container.
        /// </summary>
        /// <value>
        /// The type of the container.
        /// </value>
        public string ContainerType { get; set; }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is shuffled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is shuffled; otherwise, <c>false</c>.
        /// </value>
        public bool IsShuffled { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the track count.
        /// </summary>
        /// <value>
        /// The track count.
        /// </value>
        public int TrackCount { get; set; }

        /// <summary>
        /// Gets or sets the name of the track.
        /// </summary>
        /// <value>
        /// The name of the track.
        /// </value>
        public string TrackName { get; set; }
        
        #endregion
    }
}
