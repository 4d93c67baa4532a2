namespace Nokia.Music.Private.Types.Advertising.Vast
{
    using System;
    using System.Linq;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Represents a valid Vast VideoClick
    /// </summary>
    public class VideoClick
    {
        /// <summary>
        /// Gets the id of the video click
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Gets the URL of the video to load when a click is received
        /// </summary>
        public Uri Url { get; private set; }
        
        /// <summary>
        /// Creates a Video Clicks array from the provided JSON.
        /// </summary>
        /// <param name="videoClicks">The JSON</param>
        /// <returns>An array of video clicks</returns>
        public static VideoClick[] FromJArray(JArray videoClicks)
        {
            // A missing or null array yields an empty array, never null.
            if (videoClicks != null)
            {
                return videoClicks.Select(FromJToken).ToArray();
            }
            return new VideoClick[0];
        }
        
        /// <summary>
        /// Create a VideoClick from a JToken
        /// </summary>
        /// <param name="videoClick">The JSON VideoClick</param>
        /// <returns>A VideoClick, or null</returns>
        public static VideoClick FromJToken(JToken videoClick)
        {
            if (videoClick == null)
            {
                return null;
            }

            // When "value" is absent the Url is left null instead of throwing; a value that is
            // present must be an absolute uri.
            string url = videoClick.Value<string>("value");
            return new VideoClick
            {
                Id = videoClick.Value<string>("id"),
                Url = url != null ? new Uri(url, UriKind.Absolute) : null
            };
        }
    }
}
