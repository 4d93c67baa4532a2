/*
 * Pairs a lyrics request with a lyrics response; only the two-argument constructor sets them, and
 * the parameterless one leaves both null.
 */
namespace GarvaTo.Features.Lyrics
{
    using Nokia.Music.Private.Types.Lyrics;
    using Newtonsoft.Json;
    using Nokia.Music;

    public class SerialisedLyrics
    {
        public LyricsRequest Request { get; private set; }

        public LyricsResponse Response { get; private set; }

        public SerialisedLyrics()
        {
        }

        public SerialisedLyrics(LyricsRequest request, LyricsResponse response)
        {
            Request = request;
            Response = response;
        }
    }
}
