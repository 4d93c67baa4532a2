/*
 * Gathers identifying details about the device and keeps an id for each installation. The
 * constructor reads the SMBIOS serial number at once. The other properties stay null until
 * InitialiseCore runs. InitialiseCore reads the manufacturer and model, takes an IMEI from the
 * first mobile broadband account when there is one, and loads or creates a GUID stored in the
 * settings service under a fixed key.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Windows.Networking.NetworkOperators;
using Windows.Security.ExchangeActiveSyncProvisioning;
using Windows.Devices.Sms;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Windows.System.Profile.SystemManufacturers;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    internal sealed class DeviceIdentifier : InitialisableLockBase, IDeviceIdentifier
    {
        private const string DeviceIdentifierKey = "DeviceIdentifier";

        [Inject]
        public ISettingsService SettingsService { private get; set; }

        public string Imei { get; private set; }
        public bool IsNokiaDevice { get; private set; }
        public string FriendlyDeviceName { get; private set; }
        public string Manufacturer { get; private set; }
        public string Model { get; private set; }
        public string DeviceId { get; private set; }
        public string SerialNumber { get; private set; }

        public DeviceIdentifier(IDispatcher dispatcher)
            : base(dispatcher)
        {
			// Any failure while reading the serial number is swallowed, which leaves SerialNumber
			// null.
			try
			{
                SerialNumber = SmbiosInformation.SerialNumber;
			}
			catch(Exception)
			{
			}
            
			// The flag depends only on whether a non-empty serial number was read.
			IsNokiaDevice = !string.IsNullOrEmpty(SerialNumber);
        }

        protected override Task<bool> InitialiseCore()
        {
            EasClientDeviceInformation deviceInformation = new EasClientDeviceInformation();
            Manufacturer = deviceInformation.SystemManufacturer;
            Model = deviceInformation.SystemProductName;

            // For example, manufacturer A and model B give "A: B".
            FriendlyDeviceName = string.Format(CultureInfo.InvariantCulture, "{0}: {1}", Manufacturer, Model);

            var accountIdList = MobileBroadbandAccount.AvailableNetworkAccountIds;
            // Only the first listed account is consulted; when there is none, Imei stays null.
            if (accountIdList.Count > 0)
            {
                MobileBroadbandAccount account = MobileBroadbandAccount.CreateFromNetworkAccountId(accountIdList[0]);
                MobileBroadbandDeviceInformation device = account.CurrentDeviceInformation;

                if (device != null)
                {
                    // Other cellular classes leave Imei null.
                    if (device.CellularClass == CellularClass.Gsm || device.CellularClass == CellularClass.Cdma)
                    {
                        this.Imei = device.MobileEquipmentId;
                    }
                }
            }

            string deviceId;
            if (this.SettingsService.ContainsKey(DeviceIdentifierKey))
            {
                deviceId = this.SettingsService.Get<string>(DeviceIdentifierKey);
            }
            else
            {
                // Format "N" gives 32 hex digits without hyphens, and saving the value lets later
                // runs reuse the same id.
                deviceId = Guid.NewGuid().ToString("N");
                this.SettingsService.Save<string>(DeviceIdentifierKey, deviceId);
            }

            this.DeviceId = deviceId;

            // All of this work is synchronous, so an already completed task that reports success
            // is returned.
            return Task.FromResult(true);
        }
    }
}
