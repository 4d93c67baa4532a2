namespace Nokia.Music.Features.Lyrics
{
    using Nokia.Music.Private.Types.Lyrics;

    /// <summary>
    /// Represents data structure for Aggregator lyrics responses to be serialized/deserialized.
    /// </summary>
    public class SerialisedLyrics
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialisedLyrics"/> class.
        /// Default constructor.
        /// </summary>
        public SerialisedLyrics()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialisedLyrics"/> class.
        /// </summary>
        /// <param name="request">
        /// The request data structure.
        /// </param>
        /// <param name="response">
        /// The response data structure.
        /// </param>
        public SerialisedLyrics(LyricsRequest request, LyricsResponse response)
        {
            // Stores the request next to its response so a cached entry can be matched against a
            // later request.
            Request = request;
            Response = response;
        }

        /// <summary>
        /// Gets the lyrics request.
        /// </summary>
        public LyricsRequest Request { get; private set; }

        /// <summary>
        /// Gets the lyrics response.
        /// </summary>
        public LyricsResponse Response { get; private set; }
    }
}
