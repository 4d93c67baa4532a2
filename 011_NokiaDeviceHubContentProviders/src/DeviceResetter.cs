namespace Nokia.DeviceHub.ContentProviders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security;
    using Nokia.DeviceHub.Service;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.AccessWrappers;
    using Nokia.DeviceHub.Service.Updater;
    using Nokia.DeviceHub.ContentProviders.DeviceProperties;
    using Nokia.DeviceHub.Utils;
    using Nokia.DeviceHub.Common;

    /// <summary>
    /// Service to mark a device to be forgotten
    /// </summary>
    public class DeviceResetter: IDeviceResetter
    {
        private Nokia.DeviceHub.Service.IDeviceHubService service;
        private IDeviceManager deviceManager;
        private IDeviceConfigurationProvider deviceConfigProvider;
        private ShellTileManager shellTileManager;
        private IThread durationWaiter;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceResetter" /> class
        /// </summary>
        /// <param name="inService">Service instance</param>
        /// <param name="inDeviceManager">Device manager instance</param>
        /// <param name="inDeviceConfigProvider">Device configuration provider instance</param>
        /// <param name="inShellTileManager">Shell tile manager instance</param>
        /// <param name="inDurationWaiter">Delay manager thread instance</param>
        public DeviceResetter(Nokia.DeviceHub.Service.IDeviceHubService inService, IDeviceManager inDeviceManager, IDeviceConfigurationProvider inDeviceConfigProvider, ShellTileManager inShellTileManager, IThread inDurationWaiter)
        {
            this.service = inService;
            this.deviceManager = inDeviceManager;
            this.deviceConfigProvider = inDeviceConfigProvider;
            this.shellTileManager = inShellTileManager;
            this.durationWaiter = inDurationWaiter;
        }

        /// <summary>
        /// Marks the device to be forgotten
        /// </summary>
        /// <param name="device">Device to be marked</param>
        /// <param name="updateTileHelper">Helper for updating the tile used from app or null if used from app agent/tombstoning</param>
        public void ResetDevice(IDevice device, IUpdateTileHelper updateTileHelper)
        {
            // A missing or empty address sends the device down the rename-only path instead of a
            // factory reset.
            string address = device.CapabilityPropertyValue(device.Capabilities, "bt-device-mac-address");

            if (!string.IsNullOrEmpty(address))
            {
                // The stored address may be wrapped in parentheses; only the bare address is
                // passed to the service.
                char[] trimChar = { '(', ')' };
                string trimmed = address.Trim(trimChar);
                this.service.ResetFactorySettings(trimmed);
                Tracer.Trace("ResetDevice : " + trimmed);
                // The wait runs after the reset request and before the device is forgotten, so the
                // accessory has its configured time to act first.
                this.Delay(device);
                this.deviceManager.ForgetDevice(device);
                shellTileManager.DeleteTileIfExistsFor(device);
                // A null helper means the call came from the app agent or tombstoning, where there
                // is no app tile to refresh.
                if (updateTileHelper != null)
                {
                    updateTileHelper.UpdateTileForApp(device, this.deviceManager.Devices);
                }
            }
            else
            {
                //if the device is an IGear, but does not contain the mac address, reset the device's display name and update UI
                if (device.Nickname != device.FriendlyName)
                {
                    device.Nickname = device.FriendlyName;
                    this.deviceManager.SaveChanges(device);
                    if (updateTileHelper != null)
                    {
                        updateTileHelper.UpdateTileFor(device, this.deviceManager.Devices);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the device reset status
        /// </summary>
        /// <param name="device">Device to be updated</param>
        public void UpdateResetStatus(IDevice device)
        {
            Config config = this.GetDeviceConfiguration(device);

            // A device with no matching configuration is never offered reset.
            if (config == null)
            {
                device.CanBeReset = false;
                return;
            }

            device.CanBeReset = config.Reset;
        }

        private void Delay(IDevice device)
        {
            Config config = this.GetDeviceConfiguration(device);

            // Without a configuration there is no delay at all.
            if (config != null)
            {
                this.durationWaiter.Sleep(config.ResetDelay);
            }
        }

        private Config GetDeviceConfiguration(IDevice device)
        {
            GearAccessory gear = new GearAccessory(device);
            // The configuration entry is chosen by matching its Pid to the gear accessory type;
            // the first match wins.
            IEnumerable<DeviceConfiguration> configurations = this.deviceConfigProvider.GetConfiguration(device);

            DeviceConfiguration deviceConfiguration = configurations.Where(c => c.Pid == gear.GetGearAccessoryType()).FirstOrDefault();

            // Any missing level in the configuration chain yields null rather than an exception.
            if (deviceConfiguration == null || deviceConfiguration.Capabilities == null || deviceConfiguration.Capabilities.Config == null)
            {
                return null;
            }

            return deviceConfiguration.Capabilities.Config;
        }
    }
}
