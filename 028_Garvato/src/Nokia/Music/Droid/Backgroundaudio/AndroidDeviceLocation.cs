using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Nokia.Music.Features;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Droid.Backgroundaudio
{
    /// <summary>
    /// The device's position from the platform's network location provider. Current is null until
    /// a position is known or while location is switched off.
    /// </summary>
    public class AndroidDeviceLocation : Java.Lang.Object, IDeviceLocation, ILocationListener
    {
        private LocationManager _locationManager;
        private Nokia.Music.Types.Location _current;
        private bool _started;


        public Nokia.Music.Types.Location Current
        {
            get { return _current; }
        }

        public bool IsInitialised { get; private set; }

        public Task<bool> InitialiseAsync()
        {
            _locationManager = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
            IsInitialised = _locationManager != null;
            return Task.FromResult(IsInitialised);
        }

        public void Start()
        {
            if (_locationManager == null)
            {
                InitialiseAsync();
            }

            if (_started)
            {
                return;
            }

            _started = true;
            var enabled = _locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
            if (enabled)
            {
                Update(_locationManager.GetLastKnownLocation(LocationManager.NetworkProvider));
                _locationManager.RequestLocationUpdates(LocationManager.NetworkProvider, 60000, 500, this);
            }
        }

        public void Stop()
        {
            if (!_started)
            {
                return;
            }

            _started = false;
            _locationManager.RemoveUpdates(this);
        }

        public void OnLocationChanged(Android.Locations.Location location)
        {
            Update(location);
        }

        public void OnProviderDisabled(string provider)
        {
            _current = null;
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }

        private void Update(Android.Locations.Location location)
        {
            if (location == null)
            {
                return;
            }

            _current = new Nokia.Music.Types.Location(location.Latitude, location.Longitude);
            Logger.Debug(this, "Location {0}", _current);
        }

    }
}
