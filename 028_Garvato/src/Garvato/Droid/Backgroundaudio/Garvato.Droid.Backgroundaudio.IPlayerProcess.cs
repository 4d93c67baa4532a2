/*
 * Defines the commands a client sends to the player process: launching with a playable and an
 * offline mix, transport controls, refresh requests, session and prefetch setup, queries for
 * levels, play position and log text, and registering the callback that receives notifications
 * back.
 */
using GarvaTo.Droid.BackgroundAudio;
using Android.OS;
using Android.Util;
using Java.Lang;

namespace Garvato.Droid.Backgroundaudio {
	public interface IPlayerProcess : global::Android.OS.IInterface {

		string GetCurrentLevels ();

		long GetCurrentPlayPosition ();

		string GetLogContent ();

		bool Launch (string playable, string offlineMix);

		void Pause ();

		void Play ();

		void PrefetchPlaylist (string playable);

		void RefreshAccountState ();

		void RefreshConfiguration ();

		void RefreshPlaylistProvider (bool newSessions);

		void RegisterCallBack (global::Garvato.Droid.Backgroundaudio.IBackgroundAudioServiceCallback callback);

		void ReStart ();

		void Restore ();

		void SetSessionId (string sessionId);

		void SkipBackward ();

		void SkipForward ();

		void Stop ();

		void UnregisterCallBack ();
	}
}
