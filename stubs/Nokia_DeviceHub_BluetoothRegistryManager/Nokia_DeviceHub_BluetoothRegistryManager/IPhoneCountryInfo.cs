// Stand-in for the native component's phone country information interface.
namespace Nokia_DeviceHub_BluetoothRegistryManager
{
    public interface IPhoneCountryInfo
    {
        string GetUserGeoInfo();
    }
}
