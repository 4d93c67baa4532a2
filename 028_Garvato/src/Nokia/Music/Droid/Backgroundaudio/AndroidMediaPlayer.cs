/*
 * Extends Android's MediaPlayer so a track given as a Uri is loaded as a data source on the music
 * audio stream. AutoPlay starts true and IsPrepared starts false, and neither flag is read in this
 * class.
 */
using System;

using Android.Media;

namespace Nokia.Music.Droid.Backgroundaudio
{
    public class AndroidMediaPlayer : MediaPlayer
    {
        public AndroidMediaPlayer()
        {
            this.AutoPlay = true;
        }

        public bool AutoPlay
        {
            get;
            set;
        }

        public bool IsPrepared
        {
            get;
            set;
        }

        #region Public methods

        public void SetTrack(Uri track)
        {
            // Background audio data Stream in Android is Music 
            this.SetAudioStreamType(Stream.Music);
            string uri = track.ToString();
            this.SetDataSource(uri);
        }
        #endregion
    }
}
