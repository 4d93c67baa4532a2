/*
 * Outcome passed to IDevicePairedCallback.DevicePaired: success, failure or cancellation.
 */
namespace Nokia.DeviceHub.Service
{
    public enum PairingStatus
    {
        Success,

        Failure,

        Cancelled
    }
}
