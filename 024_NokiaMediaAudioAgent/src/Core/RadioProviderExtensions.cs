/*
 * Maps a music source type to a radio provider type. Artist, Mix, PlayMe and Preview map to the
 * values of the same name. Any other source type, such as LocalMedia, yields None instead of
 * throwing.
 */
using Nokia.Service.Media.Types.Radio;

namespace Nokia.Media.AudioAgent.Core
{
    public static class RadioProviderExtensions
    {
        public static RadioProviderType ToRadioProviderType(this MusicSourceType sourceType)
        {
            switch (sourceType)
            {
                case MusicSourceType.Artist:
                    return RadioProviderType.Artist;

                case MusicSourceType.Mix:
                    return RadioProviderType.Mix;

                case MusicSourceType.PlayMe:
                    return RadioProviderType.PlayMe;

                case MusicSourceType.Preview:
                    return RadioProviderType.Preview;

                default:
                    return RadioProviderType.None;
            }
        }
    }
}
