/*
 * Exposes the preferences service through the preferences model stub, forwarding like, dislike,
 * reset, state queries and callback registration to a PreferencesService held by weak reference.
 * Once the service has been collected, commands do nothing and GetState returns 0.
 */
using System;
using Garvato.Droid.Backgroundaudio;
using GarvaTo.Droid.BackgroundAudio.Services;

namespace GarvaTo.Droid.BackgroundAudio.ProxyBinders
{
    public class PreferencesModelProxyBinder : Garvato.Droid.Backgroundaudio.IPreferencesModelProxyStub
    {
        /// <summary>
        /// Weak, so the binder does not keep the service alive; every call re-reads it instead of
        /// caching it.
        /// </summary>
        private readonly WeakReference<PreferencesService> _serviceReference;

        public PreferencesModelProxyBinder(PreferencesService service)
        {
            _serviceReference = new WeakReference<PreferencesService>(service);
        }

        public override void Like()
        {
            PreferencesService service = SafeGetReference();
            if (service != null)
            {
                service.Like();
            }
        }

        public override void Dislike()
        {
            PreferencesService service = SafeGetReference();
            if (service != null)
            {
                service.Dislike();
            }
        }

        public override int GetState()
        {
            PreferencesService service = SafeGetReference();
            if (service != null)
            {
                return service.GetState();
            }
            // 0 is returned whenever the service is gone, whatever state it last had.
            return 0;
        }

        public override void Reset()
        {
            PreferencesService service = SafeGetReference();
            if (service != null)
            {
                service.Reset();
            }
        }

        public override void RegisterCallback(IPreferencesModelProxyCallback callback)
        {
            PreferencesService service = SafeGetReference();
            if (service != null)
            {
                service.RegisterCallback(callback);
            }
        }

        public override void UnregisterCallback()
        {
            PreferencesService service = SafeGetReference();
            if (service != null)
            {
                service.UnregisterCallback();
            }
        }

        private PreferencesService SafeGetReference()
        {
            PreferencesService service;
            // A collected target leaves service null, which every caller above checks before
            // forwarding.
            _serviceReference.TryGetTarget(out service);
            return service;
        }
    }
}
