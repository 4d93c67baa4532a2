namespace Nokia.Media.MusicClient.Models.Diagnostics
{
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Utilities.Phone.Device;

    /// <summary>
    /// Diagnostics entry: the phone's properties (maker, model, firmware, hardware) and its network identifiers.
    /// </summary>
    public sealed class DeviceIdentifiersDiagnosticsItem : DiagnosticsItemBase
    {
        private readonly IDeviceIdentifiers _device;

        public DeviceIdentifiersDiagnosticsItem(IDeviceIdentifiers device)
        {
            _device = device;
        }

        public override string Key
        {
            get { return Resource.DiagnosticsItemKeyDeviceIdentifiers; }
        }

        protected override void RefreshCore()
        {
            AddValue(Resource.DiagnosticsItemKeyDeviceProperties_Manufacturer, _device.Manufacturer);
            AddValue(Resource.DiagnosticsItemKeyDeviceProperties_DeviceName, _device.Model);
            AddValue(Resource.DiagnosticsItemKeyDeviceProperties_Firmware, _device.FirmwareVersion);
            AddValue(Resource.DiagnosticsItemKeyDeviceProperties_Hardware, _device.HardwareVersion);
            AddValue(Resource.DiagnosticsItemKeyDeviceIdentifiers_Home_Mcc, _device.Mcc);
            AddValue(Resource.DiagnosticsItemKeyDeviceIdentifiers_Home_Mnc, _device.Mnc);
            Status = true;
            Complete = true;
        }
    }
}
