namespace Nokia.Media.Core.MediaHistory
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Nokia.Media.AudioAgent.Core.Extensions;
    using Nokia.Media.MusicClient.Translations;

    /// <summary>
    /// An item which can be written into the MediaHistory
    /// </summary>
    public sealed class MediaHistoryItem
    {
        /// <summary>
        /// Max image stream size in bytes.
        /// </summary>
        private const int MaxImageStreamSize = 76800;

        /// <summary>
        /// Initializes a new instance of the MediaHistoryItem class.
        /// </summary>
        public MediaHistoryItem()
        {
            // Created up front so that conversion can enumerate the context without a null check.
            this.PlayerContext = new Dictionary<string, string>();  
        }
        #region Properties

        /// <summary>
        /// An image stream.
        ///
        /// The provided image stream must be a valid JPEG image.
        /// It must have a size of 300x300 pixels and
        /// be encoded using a quality of 85%.
        ///
        /// Your application must supply an image, otherwise the process
        ///  to write the item will fail.
        /// </summary>
        public Stream ImageStream
        {
            get; set; 
        }

        /// <summary>
        /// A PlayerContext provides a way to store additional information
        /// for your MediaHistoryItem.
        ///
        /// When constructing the search uri Windows Phone will
        ///  evaluate the PlayerContext.
        /// </summary>
        public IDictionary<string, string> PlayerContext { get; internal set; } 

        /// <summary>
        /// Source URI.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Title / display name of the media item.
        /// </summary>
        public string Title { get; set; }
        #endregion

        /// <summary>
        /// Convert media history item to device media history item.
        /// </summary>
        /// <returns>Device media history item.</returns>
        internal Microsoft.Devices.MediaHistoryItem ToDeviceMediaHistoryItem()
        {
            // Falls back to a localized resource title when no title is set.
            var mediaItem = new Microsoft.Devices.MediaHistoryItem
                { Title = this.Title ?? Resource.PanoPlayMeButton, Source = this.Source };
            // Only a stream smaller than MaxImageStreamSize bytes is attached. A larger or null
            // stream leaves the image unset rather than failing the conversion.
            var imageStream = this.ImageStream.SafeStream(256);
            if (imageStream != null && imageStream.Length < MaxImageStreamSize)
            {
                mediaItem.ImageStream = imageStream;
            }

            foreach (var context in this.PlayerContext)
            {
                // Add throws if a key is already present in the target dictionary.
                mediaItem.PlayerContext.Add(context.Key, context.Value);
            }

            return mediaItem;
        }
    }
}
