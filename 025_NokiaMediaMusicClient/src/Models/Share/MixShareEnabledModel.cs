using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using System;

namespace Nokia.Media.MusicClient.Models.Share
{
    /// <summary>
    /// A model for determining whether a Mix can be shared.
    /// </summary>
    public static class MixShareEnabledModel
    {
        /// <summary>
        /// Returns false for a missing mix, for a preview, and for any mix type not listed. A null
        /// playlist is tolerated by the preview check and by the PlayMe case.
        /// </summary>
        public static bool MixShareEnabled(Mix mix, IPlaylistProvider playlist, IStoreSettings storeSettings)
        {
            // Shortcut out early if there's no Mix or this is a preview (unreleased)
            // Previews are still in a saved play state and so were being shared... which is wrong.
            if (mix == null || playlist.IsntNullAndMatches(p => p.StationProvider is PreviewStationProvider))
            {
                return false;
            }
            
            switch (mix.Type())
            {
                case MusicSourceType.ArtistTrackRadio:
                    // Each supported mix type is enabled by its own store configuration flag.
                    return storeSettings.Configuration.ShareArtistMixEnabled;

                case MusicSourceType.Editorial:
                    return storeSettings.Configuration.ShareCuratedMixEnabled;

                case MusicSourceType.PlayMe:
                    {
                        // A PlayMe mix that came from someone else's share cannot be shared again.
                        return storeSettings.Configuration.SharePlayMeEnabled && (playlist == null || !playlist.IsSharedMix);
                    }

                default:
                    return false;
            }
        }
    }
}
