/*
 * Identifies a device by reading a two-byte product id from the Myrsky service and looking it up
 * in the static product table. A match may first register a connection background task, and then
 * yields the product's type and properties. Any read failure, wrong length, unknown id or
 * exception during lookup or registration falls back to Products[0]. That entry's empty DeviceType
 * makes InspectType return null, which lets the detector move on to the next inspector.
 */
namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    internal class NokiaProductIdInspector : IDeviceTypeInspector
    {
        private IBLEDevice device;

        private readonly IList<ProductInfo> Products = ProductInfo.Products;

        public async Task<DeviceTypeDetectionResult> InspectType(IBLEDevice device)
        {
            // The device is kept in a field because GetProduct and the helper read it from there
            // instead of taking it as a parameter.
            this.device = device;
            Logger.Info("Inspecting product id from nokia config");
            var product = await GetProduct();
            // The fallback entry has an empty type, so this check is how a failed lookup becomes a
            // null "not recognised" result.
            if (string.IsNullOrWhiteSpace(product.DeviceType))
            {
                Logger.Info("NPI:Couldn't identify product");
                return null;
            }

            var detectionResult = new DeviceTypeDetectionResult()
            {
                Type = product.DeviceType
            };

            foreach (var p in product.Properties)
            {
                detectionResult.Properties.Add(p);
            }

            return detectionResult;
        }

        private async Task EnableNotificationAndWriteValueOnceAsync(Guid service, Guid characteristic)
        {
            await device.EnableNotifyAsync(service, characteristic);
            var buffer = await device.ReadBytesAsync(service, characteristic);
            await device.WriteByteAsync(buffer[0], service, characteristic);
        }

        private async Task<ProductInfo> GetProduct()
        {
            try
            {
                var nokiadata = await device.ReadBytesAsync(
                    ExtendedGattServiceUuids.MyrskyService, ExtendedGattCharacteristicUuids.MyrskyProductId);

                // Only a value of exactly two bytes is used; a null value or any other length goes
                // straight to the fallback.
                if (nokiadata != null && nokiadata.Length == 2)
                {
                    Logger.Info("Product id found in myrsky service");

                    try
                    {
                        // Big-endian: byte 0 is the high byte. For example, bytes {0xAE, 0x02}
                        // give 0xAE02, which matches ProductIdMyrskyWhite.
                        uint prodId = (uint)(nokiadata[1] | (nokiadata[0] << 8));
                        // If several table entries shared an id, the first one would win; no match
                        // leaves null, and the code falls through to the fallback.
                        var deviceTypeDetected = this.Products.Where(p => p.ProductId == prodId).FirstOrDefault();

                        if (deviceTypeDetected != null)
                        {
                            Logger.Info("Product id belongs to " + deviceTypeDetected.DeviceType);
                            if (deviceTypeDetected.RegisterForConnectionTask)
                            {
                                Logger.Info("Product requires connection task registration");
                                // Registration runs before the product is returned, so if it
                                // throws, the inner catch turns a recognised device into the
                                // fallback result.
                                await device.RegisterConnectionTask(ExtendedDeviceProperties.BLEConnectionTaskEntryPoint);
                            }

                            Logger.Info("returning Product");

                            return deviceTypeDetected;
                        }
                    }
                    catch
                    {
                        // Breaks into the debugger only when one is attached; otherwise the
                        // failure is swallowed silently.
                        if (System.Diagnostics.Debugger.IsAttached)
                        {
                            System.Diagnostics.Debugger.Break();
                        }
                    }
                }
            }
            catch
            {
            }

            // returning defualt
            return Products[0];
        }
    }
}
