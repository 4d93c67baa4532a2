/*
 * Registers the device for push notifications with the music service. StartDeviceRegistration
 * hands off to the client-specific register. SendDeviceRegistration takes a registration id, sends
 * it together with the platform and device details, and records the outcome in
 * NotificationRegistrationControlHash.
 */
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music;

namespace GarvaTo.Features.Notifications
{
    public class DeviceNotificationRegistrar : IDeviceNotificationRegistrar
    {
        private IClientDeviceNoticiationRegister _clientDeviceNotificationRegister;
        private IApplicationSettings _applicationSettings;
        private IMusicClient _musicClient;
        private IClientDetails _clientDetails;
        private IDeviceDetails _deviceDetails;

        public DeviceNotificationRegistrar(IClientDeviceNoticiationRegister clientDeviceNotificationRegister, IApplicationSettings applicationSettings, IMusicClient musicClient, IClientDetails clientDetails, IDeviceDetails deviceDetails)
        {
            _clientDeviceNotificationRegister = clientDeviceNotificationRegister;
            _applicationSettings = applicationSettings;
            _musicClient = musicClient;
            _clientDetails = clientDetails;
            _deviceDetails = deviceDetails;
        }

        public void StartDeviceRegistration()
        {
            _clientDeviceNotificationRegister.RegisterDevice();
        }

        public async System.Threading.Tasks.Task SendDeviceRegistration(string registrationId, int notificationRegistrationControlHash)
        {
            // Without both a time zone name and a language, nothing is sent and the stored hash is
            // left unchanged.
            if (string.IsNullOrEmpty(_deviceDetails.TimeZoneName) || string.IsNullOrEmpty(_deviceDetails.Language))
            {
                return;
            }

            var response = await _musicClient.RegisterDeviceAsync(_clientDetails.Platform, _deviceDetails.DeviceIdentifier, _deviceDetails.TimeZoneName, _deviceDetails.Language, registrationId);
            if (response.Succeeded)
            {
                // On success the caller's hash is stored, so the saved value matches the
                // registration that succeeded.
                _applicationSettings.NotificationRegistrationControlHash = notificationRegistrationControlHash;
                Logger.Debug(this, "GCMNotifications - Device RegistrationId is saved on GarvaTo server. RegistrationID: {0}", registrationId);
            }
            else
            {
                // On failure, int.MinValue overwrites any previously stored hash, so a failed
                // attempt does not leave an earlier success's hash in place.
                _applicationSettings.NotificationRegistrationControlHash = int.MinValue;
                Logger.Debug(this, "GCMNotifications - Problem: Device RegistrationId is NOT saved on GarvaTo server. RegistrationID: {0}, ErrorResponseBody:{1}", registrationId, response.ErrorResponseBody);
            }
        }
    }
}
