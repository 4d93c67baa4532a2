// Stand-in for Microsoft.Devices.Radio.RadioPowerMode (the phone's FM radio).
namespace Microsoft.Devices.Radio
{
    public enum RadioPowerMode
    {
        Off = 0,
        On = 1
    }
}
