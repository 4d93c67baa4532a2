using Nokia.Music.Droid.Backgroundaudio;
using Android.OS;
using Android.Util;
using Java.Lang;

namespace Nokia.Music.Droid.Backgroundaudio {
	/// <summary>
	/// Events the playback process reports back to the app; JSON arguments are passed as opaque
	/// strings.
	/// </summary>
	public interface IBackgroundAudioServiceCallback : global::Android.OS.IInterface {

		void NotifyBpmChanged (int bpm);

		/// <summary>
		/// isFatal separates errors that end playback from ones reported only for information.
		/// </summary>
		void NotifyError (int errorType, string errorCode, bool isFatal);

		void NotifyNextTrackArtworkChanged (string json);

		void NotifyPlayerDetailsChanged (string json);

		void NotifyPlayerPlayable (string json);

		void NotifyPlayerStateChanged (int state);

		void NotifySwappedToOfflineMix ();
	}
}
