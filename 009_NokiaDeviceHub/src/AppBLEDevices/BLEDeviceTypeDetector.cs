/*
 * Decides what kind of BLE device one wrapped device is by running a list of inspectors against it
 * in list order and returning the first non-null answer. That answer is copied into the
 * models-layer result type. An inspector that throws is traced and skipped. The method returns
 * null when no inspector matches or when anything else fails. The detector owns the wrapped device
 * and disposes it in Dispose.
 */
namespace Nokia.DeviceHub.AppBLEDevices
{
    using Nokia.DeviceHub.BackgroundBLEDevices;
    using Nokia.DeviceHub.Common;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Windows.Devices.Bluetooth;

    internal class BLEDeviceTypeDetector : Models.IDeviceTypeDetector
    {
        /// <summary>
        /// Order matters: the loop returns at the first inspector with a non-null result, so
        /// earlier inspectors take priority over later ones.
        /// </summary>
        private List<IDeviceTypeInspector> inspectors;
        private BLEDevice device;

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool dispose)
        {
            if (dispose)
            {
                Tracer.Trace(string.Empty, TRACE_ZONE.DEVICE_DETECT);

                // The detector owns the wrapped device, so disposing the detector also disposes
                // the device.
                this.device.Dispose();
                this.device = null;
            }
        }

        public BLEDeviceTypeDetector(List<IDeviceTypeInspector> inspectors, BLEDevice device)
        {
            this.device = device;
            this.inspectors = inspectors;
        }

        /// <summary>
        /// Returns null both when no inspector recognised the device and when an unexpected
        /// exception occurred, so callers cannot tell the two cases apart.
        /// </summary>
        public async Task<Nokia.DeviceHub.Models.DeviceTypeDetectionResult> DetectDevice()
        {
            try
            {
                var detectionResult = new Nokia.DeviceHub.Models.DeviceTypeDetectionResult();

                foreach (var inspector in this.inspectors)
                {
                    DeviceTypeDetectionResult result = null;
                    // The per-inspector try keeps one failing inspector from stopping the search;
                    // the loop goes on to the next inspector.
                    try
                    {
                        result = await inspector.InspectType(this.device);
                    }
                    catch
                    {
                        //// continue to the next inspector
                        Tracer.Trace("Inspector threw an exception", TRACE_ZONE.DEVICE_ERROR);
                        continue;
                    }

                    if (result != null)
                    {
                        Tracer.Trace("Device found", TRACE_ZONE.DEVICE_DETECT);
                        // Copies the type and each key/value property into a new models-layer
                        // object rather than returning the inspector's own result.
                        detectionResult.Type = result.Type;
                        foreach (var p in result.Properties)
                        {
                            detectionResult.Properties.Add(p.Key, p.Value);
                        }

                        return detectionResult;
                    }
                }
            }
            catch
            {
                Tracer.Trace("Exception detecting a device", TRACE_ZONE.DEVICE_ERROR);
            }

            return null;
        }
    }
}
