namespace Nokia.Music.Private.Types.Advertising.Vast
{
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Represents the clickthrough and click tracking urls of a Vast Ad
    /// </summary>
    public class VideoClicks
    {
        /// <summary>
        /// Private default constructor to prevent creation without using the FromJToken method
        /// </summary>
        private VideoClicks()
        {
            
        }

        /// <summary>
        /// Gets the ClickThrough url
        /// </summary>
        public VideoClick ClickThrough { get; private set; }

        /// <summary>
        /// Gets the click tracking urls
        /// </summary>
        public VideoClick[] ClickTracking { get; private set; }

        /// <summary>
        /// Gets the Custom Click urls
        /// </summary>
        public VideoClick[] CustomClicks { get; private set; }
        
        /// <summary>
        /// Creates a VideoClicks object from the provided JSON
        /// </summary>
        /// <param name="videoClicks">The JSON to use to create this VideoClicks object</param>
        /// <returns>A VideoClicks object, or null</returns>
        public static VideoClicks FromJToken(JToken videoClicks)
        {
            // A missing "videoclicks" object gives null, so callers must check for null before
            // reading the properties.
            if (videoClicks == null)
            {
                return null;
            }

            // A missing clickthrough gives a null ClickThrough, while missing tracking or custom
            // arrays become empty arrays.
            return new VideoClicks
            {
                ClickThrough = VideoClick.FromJToken(videoClicks.Value<JToken>("clickthrough")),
                ClickTracking = VideoClick.FromJArray(videoClicks.Value<JArray>("clicktracking")),
                CustomClicks = VideoClick.FromJArray(videoClicks.Value<JArray>("customclick"))
            };
        }
    }
}
