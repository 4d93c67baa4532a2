/*
 * Declares the ways to start playback: radio stations, mixes, navigation query strings and local
 * media, plus a radio pre-boot and a jump to a track index.
 */
using Nokia.Media.AudioAgent.Core;
using Nokia.Service.Media.Types.Radio;
using System.Collections.Generic;
using System.Threading.Tasks;
using mix = Nokia.Music.Types.Mix;

namespace Nokia.Media.MusicClient.Models.InitiatePlayback
{
    public interface IInitiatePlaybackModel
    {
        Task<bool> Play(IRadioStation station);

        Task<bool> Play(mix station, HistorySettings historySettings = HistorySettings.RecordAccurately);

        Task<bool> PlayFromNavigationQueryStringAsync(IDictionary<string, string> navigationQueryString);

        /// <summary>
        /// This is the only Play call here that is synchronous. By default it starts unshuffled at
        /// index 0 with no parent media id.
        /// </summary>
        bool PlayLocalMedia(LocalMediaPlaybackType type, ulong mediaId, bool isShuffled = false, int startIndex = 0, ulong? parentMediaId = null);

        void PreBootRadioIfPossible();

        void ChangePlayIndex(int trackIndex);
    }

    public enum HistorySettings
    { 
        RecordAccurately,
        RecordAsPlayMe
    }
}
