/*
 * Event data naming the radio instance whose playback started, settable after construction.
 */
using System;

namespace Nokia.Media.MusicClient.Models.Radio.Player
{
    public class PlaybackStartedEventArgs : EventArgs
    {
        public string RadioInstanceId { get; set; }

        public PlaybackStartedEventArgs()
        { }
    }
}
