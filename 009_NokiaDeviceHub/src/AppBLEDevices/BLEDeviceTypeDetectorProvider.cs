/*
 * Builds a detector for a Bluetooth LE device. The product-id inspector is added only when Myrsky
 * support is enabled, and it comes before the config-service inspector, which is always added, so
 * a product-id match wins.
 */
namespace Nokia.DeviceHub.AppBLEDevices
{
    using Nokia.DeviceHub.BackgroundBLEDevices;
    using Nokia_DeviceHub_BackgroundTasks.ProductCustomization;
    using System.Collections.Generic;
    using Windows.Devices.Bluetooth;

    public class BLEDeviceTypeDetectorProvider : Models.IDeviceTypeDetectorProvider
    {
        public Models.IDeviceTypeDetector GetBLEDeviceDetector(BluetoothLEDevice device, string macaddress)
        {
            var inspectors = new List<IDeviceTypeInspector>();
            if (SupportedProducts.IsMyrskySupported)
            {
                inspectors.Add(new NokiaProductIdInspector());
            }

            inspectors.Add(new NokiaConfigServiceInspector(SupportedProducts.IsPreciousSupported, SupportedProducts.IsPreciousMiniSupported));
            // Installs a LoggerSwap as the logger on every call, before the detector is built.
            new LoggerBase().SetLogger(new LoggerSwap());
            return new BLEDeviceTypeDetector(inspectors, new BLEDevice(device, macaddress));
        }
    }
}
