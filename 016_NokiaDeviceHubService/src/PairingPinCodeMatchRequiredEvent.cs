/*
 * Delegate signature for handlers asked to confirm a pairing PIN match.
 */
namespace Nokia.DeviceHub.Service
{
    public delegate void PairingPinCodeMatchRequiredEvent(object sender, PairingPinCodeMatchRequiredEventArgs e);
}
