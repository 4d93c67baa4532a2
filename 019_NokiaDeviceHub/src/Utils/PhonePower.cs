/*
 * Exposes battery level, battery saver state and external power through one interface, reading
 * each system value anew on every get.
 */
using Nokia.DeviceHub.Models;
using Windows.Phone.Devices.Power;
using Windows.Phone.System.Power;
using Microsoft.Phone.Info;

namespace Nokia.DeviceHub.Utils
{
    public class PhonePower : IPhonePowerStatus
    {
        private Battery battery;
        
        public PhonePower()
        {
            // Fetched once in the constructor; every later read of the level uses this same
            // Battery instance.
            battery = Battery.GetDefault();
        }

        public int BatteryLevel
        {            
            get 
            {
                // With no battery object available the level is reported as 100 percent.
                if (battery == null)
                    return 100;

                return battery.RemainingChargePercent;
            }
        }

        public bool IsBatterySaverActive
        {
            get 
            {
                return PowerManager.PowerSavingMode == PowerSavingMode.On;
            }
        }

        public bool IsOnExternalPower
        {
            get 
            {
                return DeviceStatus.PowerSource == PowerSource.External;
            }
        }
    }
}
