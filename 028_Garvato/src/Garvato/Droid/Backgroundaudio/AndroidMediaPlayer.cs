/*
 * Extends the Android media player with auto-play and prepared flags, plus a helper that loads a
 * URI as a music track.
 */
using System;
using Android.Media;

namespace GarvaTo.Droid.BackgroundAudio
{
    public class AndroidMediaPlayer : MediaPlayer
    {
        public AndroidMediaPlayer()
        {
            AutoPlay = true;
        }

        public bool AutoPlay { get; set; }

        public bool IsPrepared { get; set; }

        public void SetTrack (Uri track)
        {
            // The stream type is set before the data source; the player still needs preparing
            // before it can play.
            SetAudioStreamType(Stream.Music);
            var trackUri = track.ToString();
            SetDataSource(trackUri);
        }
    }
}
