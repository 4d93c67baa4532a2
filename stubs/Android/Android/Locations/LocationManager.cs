// Stand-in for android.location.LocationManager: the device's position is the one the host gives (AndroidHost.DeviceLocation);
// with none, no provider has a fix.
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.Locations
{
    [StandIn.Android.SystemService(Context.LocationService)]
    public class LocationManager : Java.Lang.Object
    {
        public const string NetworkProvider = "network";
        public const string GpsProvider = "gps";
        public const string PassiveProvider = "passive";

        private readonly List<ILocationListener> _listeners = new List<ILocationListener>();

        public bool IsProviderEnabled(string provider)
        {
            return StandIn.Android.AndroidHost.DeviceLocation != null;
        }

        public Location GetLastKnownLocation(string provider)
        {
            var position = StandIn.Android.AndroidHost.DeviceLocation;
            return position == null ? null : new Location(provider) { Latitude = position.Item1, Longitude = position.Item2 };
        }

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (!_listeners.Contains(listener)) _listeners.Add(listener);
            var location = GetLastKnownLocation(provider);
            if (location != null) StandIn.Android.UiQueue.Post(() => listener.OnLocationChanged(location), System.TimeSpan.Zero);
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            _listeners.Remove(listener);
        }
    }
}
