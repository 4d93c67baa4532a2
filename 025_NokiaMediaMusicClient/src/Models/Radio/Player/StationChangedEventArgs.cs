/*
 * Event data naming the radio instance involved in a station change, settable after construction.
 */
using System;

namespace Nokia.Media.MusicClient.Models.Radio.Player
{
    public class StationChangedEventArgs : EventArgs
    {
        public string RadioInstanceId { get; set; }

        public StationChangedEventArgs()
        { }
    }
}
