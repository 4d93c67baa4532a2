/*
 * Keeps a location-permission flag in step between the per-user permission store and the client
 * shared settings. The constructor seeds the shared setting from the current permission. The
 * setter writes the shared setting first and then the user store, and raises a change
 * notification.
 */
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Utilities.Phone.Location;

namespace Nokia.Media.MusicClient.Models.Location
{
    public class SharedUserLocationPermission : PropertyChangedRaisingBase, ISharedUserLocationPermission
    {
        private readonly IClientSharedSettingsProvider _clientSharedSettings;
        private readonly IUserLocationPermission _userLocationPermission;

        public SharedUserLocationPermission(IUserLocationPermission userLocationPermission, IClientSharedSettingsProvider clientSharedSettings)
        {
            _userLocationPermission = userLocationPermission;
            _clientSharedSettings = clientSharedSettings;
            _clientSharedSettings.Initialize(x => x.LocationPermitted = UserPermissionGranted);
        }

        public bool UserPermissionGranted
        {
            get { return _userLocationPermission.UserPermissionGranted; }
            set
            {
                // Assigning the current value does nothing, so it causes no storage writes and no
                // PropertyChanged event.
                if (_userLocationPermission.UserPermissionGranted != value)
                {
                    _clientSharedSettings.GetAndUpdate(x => x.LocationPermitted = value);
                    _userLocationPermission.UserPermissionGranted = value;
                    RaisePropertyChanged("UserPermissionGranted");
                }
            }
        }
    }
}
