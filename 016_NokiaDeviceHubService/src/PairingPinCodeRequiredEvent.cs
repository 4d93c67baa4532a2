/*
 * Delegate signature for handlers that must supply a PIN during pairing.
 */
namespace Nokia.DeviceHub.Service
{
    public delegate void PairingPinCodeRequiredEvent(object sender, PairingPinCodeRequiredEventArgs e);
}
