/*
 * Builds user-history events that record when and where an action happened, which app version and
 * device produced it, and how the device was connected. CreateUserEvent reinitialises store
 * settings for the territory, then fills client, device and optional location data in turn,
 * awaiting only the position lookup. One shared-settings snapshot from
 * ClientSharedSettingsProvider gates the sensitive fields: its SecondaryRecordingLevel flag
 * controls the device identifiers, and together with LocationPermitted it controls the position.
 * The public AttachPositionInformation can add a location later to an event created without one.
 */
namespace Nokia.Media.AudioAgent.Core.Models.UserHistory
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;

    using Nokia.Media.AudioAgent.Core.Models;
    using Nokia.Media.AudioAgent.Core.Models.Version;
    using Nokia.Media.MusicClient.Models.Environment;
    using Nokia.Utilities.Network;
    using Nokia.Utilities.Phone.Device;
    using Nokia.Utilities.Phone.Location;

    using Location = Nokia.Music.Types.Location;
    using UserEvent = Nokia.Music.Types.UserEvent;
    using UserEventClientType = Nokia.Music.Types.UserEventClientType;

    /// <summary>
    /// Every collaborator arrives through the constructor and is only read afterwards, apart from
    /// the permission flag set on UserLocationPermission.
    /// </summary>
    public class UserEventFactory : IUserEventFactory
    {
        public UserEventFactory (IGeoProvider geoProvider, IUserLocationPermission userLocationPermission, IClientSharedSettingsProvider clientSharedSettingsProvider, IStoreSettings storeSettings, IDeviceInfo deviceInfo, IDeviceIdentifiers deviceIdentifiers, IVersionModel versionModel, IDeviceNetworkInformation deviceNetworkInformation)
        {
            this.GeoProvider = geoProvider;
            this.UserLocationPermission = userLocationPermission;
            this.ClientSharedSettingsProvider = clientSharedSettingsProvider;
            this.StoreSettings = storeSettings;
            this.DeviceInfo = deviceInfo;
            this.DeviceIdentifiers = deviceIdentifiers;
            this.VersionModel = versionModel;
            this.DeviceNetworkInformation = deviceNetworkInformation;
        }

        private IClientSharedSettingsProvider ClientSharedSettingsProvider { get; set; }

        private IDeviceIdentifiers DeviceIdentifiers { get; set; }

        private IDeviceInfo DeviceInfo { get; set; }

        private IDeviceNetworkInformation DeviceNetworkInformation { get; set; }

        private IGeoProvider GeoProvider { get; set; }

        private IStoreSettings StoreSettings { get; set; }

        private IUserLocationPermission UserLocationPermission { get; set; }

        private IVersionModel VersionModel { get; set; }

        public async Task AttachPositionInformation(Music.Types.UserEvent userEvent)
        {
            // Reads a fresh settings snapshot on each call, so an event created earlier with
            // includePosition false gets its location under the current permission settings.
            await this.AttachPositionInformation(this.ClientSharedSettingsProvider.Get(), userEvent);
        }

        /// <summary>
        /// Awaiting this yields an event even when no location is attached, because the position
        /// step returns quietly when it is not allowed or not live.
        /// </summary>
        public async Task<UserEvent> CreateUserEvent(bool includePosition = true)
        {
            // Initialised again before each event: the app caches another territory's configuration when
            // its account's territory changes, and the skip rules use the territory read here.
            this.StoreSettings.Initialise(); ////reinitialise store to get territory, workaround for iro because territory is received from network instead of synconized storesettings

            // The UTC time is taken before any await, so it marks when the event was created
            // rather than when the position request finished.
            var userEvent = new UserEvent { DateTime = DateTime.UtcNow, Territory = this.StoreSettings.Configuration.Territory };

            var clientSharedSettings = this.ClientSharedSettingsProvider.Get();

            this.AttachClientInformation(userEvent);
            this.AttachDeviceInformation(clientSharedSettings, userEvent);

            if (includePosition)
            {
                await this.AttachPositionInformation(clientSharedSettings, userEvent);
            }

            return userEvent;
        }

        private void AttachClientInformation(UserEvent userEvent)
        {
            userEvent.ClientVersion = this.VersionModel.Version;
            userEvent.ClientType = UserEventClientType.Phone;
        }

        private void AttachDeviceInformation(ClientSharedSettings clientSharedSettings, UserEvent userEvent)
        {
            // The device id and model are always attached; only the carrier-level identifiers
            // further down depend on the recording level.
            userEvent.DeviceId = this.DeviceInfo.GetUniqueId();
            userEvent.DeviceModel = this.DeviceIdentifiers.Model;

            if (this.DeviceNetworkInformation.IsNetworkAvailable)
            {
                // Wifi maps to Wifi, and both Cellular and Unknown map to Mobile; any other
                // connection type is recorded as Unknown.
                switch (this.DeviceNetworkInformation.NetworkConnectionType)
                {
                    case NetworkConnectionType.Wifi:
                        userEvent.Connection = Music.Types.ConnectionType.Wifi;
                        break;
                    case NetworkConnectionType.Cellular:
                    case NetworkConnectionType.Unknown:
                        userEvent.Connection = Music.Types.ConnectionType.Mobile;
                        break;
                    default:
                        userEvent.Connection = Music.Types.ConnectionType.Unknown;
                        break;
                }
            }
            else
            {
                // With no network available the connection type is not consulted at all.
                userEvent.Connection = Music.Types.ConnectionType.NoNetwork;
            }

            if (clientSharedSettings.SecondaryRecordingLevel)
            {
                // The IMEI, MCC and MNC are attached only when the shared settings enable the
                // secondary recording level.
                userEvent.Imei = this.DeviceIdentifiers.Imei;
                userEvent.Mcc = this.DeviceIdentifiers.Mcc;
                userEvent.Mnc = this.DeviceIdentifiers.Mnc;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Failure to attach location is not fatal.")]
        private async Task AttachPositionInformation(ClientSharedSettings clientSharedSettings, UserEvent userEvent)
        {
            // Position is attached only when settings exist, the secondary recording level is on
            // and location is permitted; otherwise the event keeps no Location.
            if (clientSharedSettings == null || !clientSharedSettings.SecondaryRecordingLevel || !clientSharedSettings.LocationPermitted)
            {
                return;
            }

            // The guard above means this always sets the permission to true before the provider is
            // asked for a position.
            this.UserLocationPermission.UserPermissionGranted = clientSharedSettings.LocationPermitted;
            var coordinatesWithDetails = await this.GeoProvider.RequestPositionAsync();
            // Only a live fix is used, so a position from any other source leaves the event
            // without a Location.
            if (coordinatesWithDetails.CoordinateSource == CoordinateSource.Live)
            {
                var coordinate = coordinatesWithDetails.Coordinate;
                var location = new Location { Latitude = coordinate.Latitude, Longitude = coordinate.Longitude, };

                // Each optional field is skipped when it is NaN or effectively zero, so a reading
                // of exactly 0 counts as absent.
                if (!float.IsNaN(coordinate.Altitude) && Math.Abs(coordinate.Altitude) > float.Epsilon)
                {
                    location.Altitude = coordinate.Altitude;
                }

                if (!float.IsNaN(coordinate.Course) && Math.Abs(coordinate.Course) > float.Epsilon)
                {
                    // The int cast truncates, so a course of 270.7 is stored as 270; accuracies
                    // below are truncated the same way.
                    location.Course = (int)coordinate.Course;
                }

                if (!float.IsNaN(coordinate.Speed) && Math.Abs(coordinate.Speed) > float.Epsilon)
                {
                    location.Speed = coordinate.Speed;
                }

                if (!float.IsNaN(coordinate.HorizontalAccuracy) && Math.Abs(coordinate.HorizontalAccuracy) > float.Epsilon)
                {
                    location.HorizontalAccuracy = (int)coordinate.HorizontalAccuracy;
                }

                if (!float.IsNaN(coordinate.VerticalAccuracy) && Math.Abs(coordinate.VerticalAccuracy) > float.Epsilon)
                {
                    location.VerticalAccuracy = (int)coordinate.VerticalAccuracy;
                }

                // MinValue and MaxValue serve as unset markers, so a real timestamp is converted
                // to UTC before it is stored.
                if (coordinate.Timestamp != DateTimeOffset.MaxValue && coordinate.Timestamp != DateTimeOffset.MinValue)
                {
                    location.Timestamp = coordinate.Timestamp.UtcDateTime;
                }

                userEvent.Location = location;
            }
        }
    }
}
