/*
 * Two settable flags that allow high quality over Wi-Fi or cellular, plus a read-only current
 * sound quality.
 */
using Nokia.Music.Private.Commands;

namespace Nokia.Entertainment.Music.Client.Models.Premium
{
    internal interface IAudioQualityManager
    {
        bool AllowHighQualityOverWiFi { get; set; }

        bool AllowHighQualityOverCellular { get; set; }

        SoundQuality Quality { get; }
    }
}
