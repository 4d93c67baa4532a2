using System;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;

namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Implements notifier for Myrsky device
    /// </summary>
    class MyrskyNotifier : INotifier
    {
        private INotificationDevice m_devInfo;
        private IDeviceCreator m_deviceCreator;

        /// <summary>
        /// Sends message to app background notification service to control device given properties
        /// </summary>
        public async Task NotifyDevice(IDeviceCreator deviceCreator, INotificationDevice deviceInfo)
        {
            m_devInfo = deviceInfo;
            m_deviceCreator = deviceCreator;

            // The indications are written before the light level is read or changed. In night mode
            // the intensity read below therefore comes after these writes.
            bool appNotificationSwitchedOff = false;
            foreach (INotification notification in deviceInfo.Notifications)
            {
                if (notification.Type == NotificationType.ApplicationNotification && notification.ValueToSet == 0)
                {
                    // Remembers that the app notification was switched off in this round. In day
                    // mode this keeps a saved brightness from being written back.
                    appNotificationSwitchedOff = true;
                }
                await SetNotification(notification.Type, notification.ValueToSet);
            }

            // if it is night mode time
            if (deviceInfo.IsNightMode)
            {
                // A failed or empty read returns 0, which is taken as the light already being off,
                // so nothing is written in that case.
                int level = await GetLightIntensity();
                if (level > 0)
                {
                    Logger.Info(string.Format("Nightmode time! Switching nightmode on from current mode: {0}", level));
                    await DisableNotifications();
                }
                else
                {
                    Logger.Info("Nightmode is already on");
                }
            }
            else
            {
                // if not night mode turn night mode back on by request, by default end user does not expect to control night mode at all, but it is ofcourse based on user preference if there is anyting saved
                IDeviceProperty prop = deviceInfo.Properties.GetProperty(ExtendedDeviceProperties.UserSetDayLightIntensityKey);
                int level = 0;
                // if no saved level day light is turned on
                if (!(int.TryParse(prop.Value, out level) && level != 0))
                {
                    Logger.Info("Light intensity was not saved");
                    await EnableNotifications();
                }
                else
                {
                    // When a saved level exists but the app notification was just set to 0, no
                    // intensity is written and the light keeps its current level.
                    if (!appNotificationSwitchedOff)
                    {
                        Logger.Info("settings previously saved light intensity " + level.ToString());
                        await EnableNotifications(level);
                    }
                }
            }
        }

        /// <summary>
        /// Sets notification of given type on or off
        /// </summary>
        private async Task SetNotification(NotificationType type, int value)
        {
            try
            {
                // Any nonzero value, including a negative one, becomes 1, so each indication is
                // only switched on or off here. A value of 5 writes 1, and 0 writes 0.
                byte realValue = value == 0 ? (byte)0 : (byte)1;

                if (type == NotificationType.MissedCall)
                {
                    // This log text speaks of battery low because missed-call notifications are
                    // written to the MyrskyBatteryLow characteristic.
                    Logger.Info("Myrsky battery low setting to " + realValue);
                    await SetMyrskyValue(realValue, ExtendedGattCharacteristicUuids.MyrskyBatteryLow);
                }
                else if (type == NotificationType.ApplicationNotification)
                {
                    Logger.Info("Myrsky notification setting to " + realValue);
                    await SetMyrskyValue(realValue, ExtendedGattCharacteristicUuids.MyrskyDoubleBlink);
                }
                else
                {
                    Logger.Error("SetNotification unknown notification type=" + type);
                }
            }
            catch(Exception ex)
            {
                Logger.Error("Exception at SetNotification=" + ex.Message);
            }
        }

        /// <summary>
        /// Disables notifications by setting light intensity to zero
        /// </summary>
        private async Task DisableNotifications()
        {
            Logger.Info("Myrsky disabling notifications");
            try
            {
                Logger.Info("Myrsky setting light intensity to " + 0);
                await SetMyrskyValue(0, ExtendedGattCharacteristicUuids.MyrskyLightIntensity);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception at DisableNotifications=" + ex.Message);
            }
        }
        /// <summary>
        /// Enables notifications with given light intensity
        /// </summary>
        private async Task EnableNotifications(int level = ExtendedDeviceProperties.DefaultDayLightIntensityValue)
        {
            Logger.Info("Myrsky enabling notifications");
            // Both branches give (byte)level, so values outside 0..255 wrap without a check; for
            // example, 256 becomes 0 and 259 becomes 3.
            byte realLevel = level == 0 ? (byte)0 : (byte)level;
            try
            {
                Logger.Info("Myrsky setting light intensity to " + realLevel);
                await SetMyrskyValue(realLevel, ExtendedGattCharacteristicUuids.MyrskyLightIntensity);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception at EnableNotifications=" + ex.Message);
            }
        }

        /// <summary>
        /// Gets light intensity
        /// </summary>
        private async Task<int> GetLightIntensity()
        {
            try
            {
                return await GetMyrskyvalue(ExtendedGattCharacteristicUuids.MyrskyLightIntensity);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception at GetLightIntensity=" + ex.Message);
            }
            // Also reached when GetMyrskyvalue swallows its own failure, so callers cannot tell an
            // error from a real level of 0.
            return 0;
        }

        /// <summary>
        /// Sets given characteristic value
        /// </summary>
        private async Task SetMyrskyValue(byte value, Guid characteristic)
        {
            IBLEDevice device = null;
            try
            {
                // A new device instance is made for every write and disposed after it, so no
                // connection outlives a single call.
                device = m_deviceCreator.GetDevice(m_devInfo.Address);
                // write byte to characteristic
                bool writeStatus = await device.WriteByteAsync(value, ExtendedGattServiceUuids.MyrskyService, characteristic);
            }
            catch (Exception ex)
            {
                Logger.Error("SetMyrskyValue ex=" + ex.Message);
            }
            // Disposal runs whether or not the write failed. If GetDevice threw, device is null
            // and the cast gives null, so the Dispose call throws and is logged here.
            try
            {
                (device as BLEDevice).Dispose();
            }
            catch (Exception ex)
            {
                Logger.Error("SetMyrskyValue ex=" + ex.Message);
            }
            device = null;
        }

        /// <summary>
        /// Gets given characteristic value
        /// </summary>
        private async Task<byte> GetMyrskyvalue(Guid characteristic)
        {
            IBLEDevice device = null;
            byte result = 0;
            try
            {
                device = m_deviceCreator.GetDevice(m_devInfo.Address);
                // read bytes from characteristic
                byte[] readBytes = await device.ReadBytesAsync(ExtendedGattServiceUuids.MyrskyService, characteristic);
                if (readBytes != null && readBytes.Length > 0)
                {
                    // Only the first byte of the characteristic is used.
                    result = readBytes[0];
                }
            }
            catch (Exception ex)
            {
                Logger.Error("GetMyrskyValue ex=" + ex.Message);
            }

            try
            {
                (device as BLEDevice).Dispose();
            }
            catch (Exception ex)
            {
                Logger.Error("GetMyrskyValue ex=" + ex.Message);
            }
            device = null;
            // Stays 0 when the read failed or returned no bytes.
            return result;
        }
    }
}
