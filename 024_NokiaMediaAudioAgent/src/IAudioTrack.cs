/*
 * Read-only view of a playable track: its metadata, source, duration, enabled player controls and
 * TagData, plus a conversion to RadioTrackData.
 */
using System;
using Microsoft.Phone.BackgroundAudio;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data.Types;

namespace Nokia.Media.AudioAgent
{
    public interface IAudioTrack
    {
        string Album { get; }
        Uri AlbumArt { get; }
        string Artist { get; }
        TimeSpan Duration { get; }
        EnabledPlayerControls PlayerControls { get; }
        Uri Source { get; }
        TagData Tag { get; }
        string Title { get; }
        RadioTrackData ToRadioTrackData();
    }
}
