/*
 * Contract with a single read-only flag telling whether NFC is supported.
 */
namespace Nokia.DeviceHub.Utils
{
    public interface INfcSupportInfo
    {
        bool IsNfcSupported
        {
            get;
        }
    }
}
