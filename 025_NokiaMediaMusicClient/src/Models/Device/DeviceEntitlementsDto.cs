using System;

namespace Nokia.Media.MusicClient.Models.Device
{
    /// <summary>
    /// A stored snapshot of the device's entitlements (kept in isolated storage between runs).
    /// </summary>
    public sealed class DeviceEntitlementsDto : IDeviceEntitlementsDto
    {
        public bool CanActivateNmu { get; set; }

        public bool CanRegister { get; set; }

        public string Imei { get; set; }

        public bool IsARegisteredDevice { get; set; }

        public bool IsCwmDevice { get; set; }

        public bool ShouldNmuOnlyFeaturesBeEnabled
        {
            get { return this.CanActivateNmu || this.IsARegisteredDevice; }
        }

        public string Territory { get; set; }

        public bool HasChangedRelativeTo(IDeviceEntitlementsDto deviceEntitlementsDto)
        {
            return deviceEntitlementsDto == null
                || deviceEntitlementsDto.CanActivateNmu != this.CanActivateNmu
                || deviceEntitlementsDto.CanRegister != this.CanRegister
                || deviceEntitlementsDto.IsARegisteredDevice != this.IsARegisteredDevice
                || deviceEntitlementsDto.IsCwmDevice != this.IsCwmDevice
                || !string.Equals(deviceEntitlementsDto.Imei, this.Imei, StringComparison.Ordinal)
                || !string.Equals(deviceEntitlementsDto.Territory, this.Territory, StringComparison.OrdinalIgnoreCase);
        }
    }
}
