using System;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Handles the BLE operations the service reports for one kind of accessory while the app runs;
    /// disposing it stops the handling.
    /// </summary>
    public interface IBLEOperation : IDisposable
    {
    }
}
