using Nokia.Music.Droid.Backgroundaudio;
using Android.OS;
using Android.Util;
using Java.Lang;

namespace Nokia.Music.Droid.Backgroundaudio {
	/// <summary>
	/// Commands the app sends to the separate playback process.
	/// </summary>
	public interface IPlayerProcess : global::Android.OS.IInterface {

		long GetCurrentPlayPosition ();

		string GetLogContent ();

		/// <summary>
		/// Returns whether launching with the given playable succeeded.
		/// </summary>
		bool Launch (string playable);

		void Pause ();

		void Play ();

		void RefreshAccountState ();

		/// <summary>
		/// Callbacks registered here receive the notifications defined by
		/// IBackgroundAudioServiceCallback.
		/// </summary>
		void RegisterCallBack (global::Garvato.Droid.Backgroundaudio.IBackgroundAudioServiceCallback callback);

		void Restore ();

		void SetSessionId (string sessionId);

		void SkipBackward ();

		void SkipForward ();

		void Stop ();

		void UnregisterCallBack ();
	}
}
