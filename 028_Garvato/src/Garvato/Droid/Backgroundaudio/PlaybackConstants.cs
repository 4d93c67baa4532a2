/*
 * Shared string constants: action names sent as playback or preference commands, the command and
 * extras keys, a startup command, deep-link URIs opened by widget taps, and an activity class
 * name.
 */
namespace GarvaTo.Droid.BackgroundAudio
{
    public static class PlaybackConstants
    {
        public const string ActionNext = "next";
        public const string ActionPause = "pause";
        public const string ActionLike = "like";
        public const string ActionDislike = "dislike";
        public const string ActionPlay = "play";
        public const string ActionPrevious = "previous";
        public const string ActionStop = "stop";
        public const string ActionLaunch = "launch";
        /// <summary>
        /// Sent by the widget's play/pause button to RemoteControlReceiver.
        /// </summary>
        public const string ActionTooglePause = "togglepause";
        public const string ActionNextNoNotification = "nextNoNotification";
        public const string CommandName = "command";
        public const string Extras = "extras";
        public const string StartupCmd = "com.garvato.droid.startup";

        /// <summary>
        /// The widget background opens PlayerPage while a track is shown and MainPage in the idle
        /// state.
        /// </summary>
        public const string PlayerPage = "garvato://show/player";
        public const string MainPage = "garvato://show/main";
        public const string SplashActivity = "garvato.droid.views.SplashScreenView";
    }
}
