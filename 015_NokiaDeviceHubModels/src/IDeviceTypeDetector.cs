/*
 * A disposable detector whose DetectDevice asynchronously returns a device type detection result.
 */
using System;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.Models
{
    public interface IDeviceTypeDetector : IDisposable
    {
        Task<DeviceTypeDetectionResult> DetectDevice();
    }
}
