using System;

namespace Nokia.Media.MusicClient
{
    /// <summary>
    /// What the radio pages ask of a mix beyond the music client's mix: the music service gives no information
    /// link, no streaming restriction and no message for its mixes, so a mix has none of them (it streams
    /// unrestricted).
    /// </summary>
    public static class MixServiceDetails
    {
        extension(Nokia.Music.Types.Mix mix)
        {
            public Uri InfoUrl
            {
                get { return null; }
            }

            public bool StreamingRestricted
            {
                get { return false; }
            }

            public string MessageText
            {
                get { return null; }
            }
        }
    }
}
