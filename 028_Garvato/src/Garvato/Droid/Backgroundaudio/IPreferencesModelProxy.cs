/*
 * Binder-style pair for the like/dislike model. Commands and an int state query go one way; state
 * changes, together with the triggering action string, come back through the registered callback.
 */
using System;
using Android.OS;
using Android.Runtime;

namespace Garvato.Droid.Backgroundaudio
{
    public interface IPreferencesModelProxy : IInterface, IJavaObject, IDisposable
    {
        void Like();
        void Dislike();
        int GetState();
        void Reset();
        void RegisterCallback(IPreferencesModelProxyCallback callback);
        void UnregisterCallback();
    }

    public interface IPreferencesModelProxyCallback : IInterface, IJavaObject, IDisposable
    {
        void NotifyStateChanged(int state, string action);
    }
}
