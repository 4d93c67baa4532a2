// Stand-in for Windows.Networking.NetworkOperators.MobileBroadbandDeviceInformation (Windows Runtime).
namespace Windows.Networking.NetworkOperators
{
    public sealed class MobileBroadbandDeviceInformation
    {
        private MobileBroadbandDeviceInformation()
        {
        }

        public CellularClass CellularClass { get; private set; }

        public string MobileEquipmentId { get; private set; }
    }
}
