/*
 * A foreground player that resets, and also closes, by closing the shared background audio player
 * instance.
 */
using System;
using Microsoft.Phone.BackgroundAudio;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Utilities.Logging;

namespace Nokia.Media.MusicClient.Models
{
    public sealed class NokiaBackgroundAudioPlayerForeground
        : NokiaBackgroundAudioPlayerBackground
    {
        public NokiaBackgroundAudioPlayerForeground(IMusicClientLogger clientLogger)
            : base(clientLogger)
        {
        }

        protected override void ResetPlayer()
        {
            try
            {
                BackgroundAudioPlayer.Instance.Close();
            }
            catch (Exception e)
            {
                // The exception is logged as a warning and not rethrown. The XNA media player is
                // paused and then stopped instead, so Close never passes the failure on.
                Logger.Warning(this, "NBAP.Close exception: {0}, Calling OnPlayerResetFailed", e.Message);

                Microsoft.Xna.Framework.Media.MediaPlayer.Pause();
                Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
            }
        }

        public override void Close()
        {
            ResetPlayer();
        }
    }
}
