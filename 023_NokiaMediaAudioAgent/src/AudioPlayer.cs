/*
 * Forwards each background audio callback from the OS (cancel, error, play-state change, user
 * action) to a playback controller. Every handler goes through DoAsync, which holds the
 * AudioPlayerSyncContext lock, wraps the player in a NokiaBackgroundAudioPlayerBackground, and
 * runs the controller call on the thread pool, blocking for up to 28 seconds. On success it
 * signals NotifyComplete; on failure it logs and calls Abort. It then logs the time elapsed since
 * construction.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.Phone.BackgroundAudio;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.DependencyInjection;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Threading;

namespace Nokia.Media.AudioAgent
{
    /// <summary>
    /// Provides the actual entrance point for the audio agent. There should be no need to be changing this source unless you are trying to cater 
    /// for functionality outside the scope of the core library provided. Be aware changes here may have performance and functionality side effects 
    /// if you have never dealt with the audio agent.
    /// </summary>
    public class AudioPlayer : AudioPlayerAgent
    {
        #region Privates

        /// <summary>
        /// Resolved from the kernel on every access, so each handler uses whatever instance Get
        /// returns at that moment.
        /// </summary>
        private IBackgroundPlaybackController Controller
        {
            get { return Kernel_BackgroundPlaybackController.Get(); }
        }

        private IMusicClientLogger ClientLogger
        {
            get { return Kernel_MusicClientLogger.Get(); }
        }

        private readonly Guid _playerSessionId = Guid.NewGuid();
        /// <summary>
        /// Started in the constructor and stopped in AgentStopping, so the logged time covers
        /// construction plus the handled callback.
        /// </summary>
        private Stopwatch _watch = new Stopwatch();

        #endregion Privates

        #region Constructor & Abort Handlers
        
        public AudioPlayer() :
            base()
        {
            _watch.Reset();
            _watch.Start();

            // Replaces the process-wide logger with a new DefaultLogger each time an agent is
            // constructed.
            Nokia.Utilities.Logging.Logger.LoggerInstance = new Nokia.Utilities.Logging.DefaultLogger();

            Logger.Info(this, "AudioPlayer agent constructed");
        }

        protected override void OnCancel()
        {
            this.DoAsync(async (bap) => await Controller.OnCancel());
        }

        #endregion Constructor

        #region Track & Playback Stage Handlers
        
        protected override void OnError(BackgroundAudioPlayer player, AudioTrack track, Exception error, bool isFatal)
        {
            this.DoAsync(async bap => await Controller.OnError(bap, (NokiaAudioTrack)track, isFatal, error));
            // DoAsync blocks until the controller call ends or times out, so this Abort comes
            // after the controller has handled the error.
            if (isFatal)
            {
                this.Abort();
            }
        }

        protected override void OnPlayStateChanged(BackgroundAudioPlayer player, AudioTrack track, PlayState playState)
        {
            this.DoAsync(async bap => await Controller.OnPlayStateChanged(bap, (NokiaAudioTrack)track, playState));
        }

        protected override void OnUserAction(BackgroundAudioPlayer player, AudioTrack track, UserAction action, object param)
        {
            this.DoAsync(async ae => await Controller.OnUserAction(ae, (NokiaAudioTrack)track, action, param));
        }

        #endregion Track & Playback Stage Handlers

        private static Guid? _process = null;

        /// <summary>
        /// Created on first read and kept in a static field, so every AudioPlayer in the same
        /// process logs the same id.
        /// </summary>
        protected static Guid ProcessId
        {
            get
            {
                if (!_process.HasValue)
                {
                    _process = Guid.NewGuid();
                }

                return _process.Value;
            }
        }

        private void DoAsync(Func<IBackgroundAudioPlayer, Task> action)
        {
            // Held until the using block ends, which is after AgentStopping has run in the
            // finally.
            using (var sync = new AudioPlayerSyncContext())
            {
                try
                {
                    using (var bap = new NokiaBackgroundAudioPlayerBackground(ClientLogger))
                    {
                        // If the action has not finished after 28 seconds, this thread stops
                        // waiting and the TimeoutException leads to logging and Abort.
                        if (!Task.Run(() => action(bap)).Wait(TimeSpan.FromSeconds(28)))
                        {
                            throw new TimeoutException("Bap action has taken too long, aborting.");
                        }

                        Logger.Info(this, "Tracking background audio process id (ish): {0}", ProcessId.ToString());
                    }

                    this.NotifyComplete();
                }
                catch (PlayerResetRequiredException)
                {
                }
                catch (Exception ex)
                {
                    // Timeouts and exceptions from the action arrive here and are logged before
                    // the agent aborts; a PlayerResetRequiredException ends the call with neither
                    // NotifyComplete nor Abort.
                    ClientLogger.Log(
                        ex,
                        ClientLogCategory.OSCommand,
                        false);

                    this.Abort();
                }
                finally
                {
                    AgentStopping();
                }
            }
        }

        private void AgentStopping()
        {
            _watch.Stop();
            Logger.Info(this, "AudioPlayer Agent stopping session");
            Logger.Info(this, "AudioPlayer Agent Time To Complete Call {0}", _watch.ElapsedMilliseconds);

            // A call reaching 30 seconds since construction breaks into the debugger.
            if (_watch.ElapsedMilliseconds >= 30000)
            {
                Debugger.Break();
            }
        }
    }
}
