/*
 * Maps a radio provider to the name reported to analytics: NMStreaming gets a fixed name, and
 * every other value its enum name.
 */
using Nokia.Media.AudioAgent.Core;

namespace Nokia.Media.MusicClient.Models.Analytics
{
    internal static class RadioProviderTypeExtensions
    {
        internal static string ToAnalyticsString(this RadioProviderType provider)
        {
            switch (provider)
            {
                case RadioProviderType.NMStreaming:
                    return "NMUstreaming";
                default:
                    return provider.ToString();
            }
        }
    }
}
