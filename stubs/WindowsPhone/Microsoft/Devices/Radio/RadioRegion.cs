// Stand-in for Microsoft.Devices.Radio.RadioRegion (the phone's FM radio band).
namespace Microsoft.Devices.Radio
{
    public enum RadioRegion
    {
        UnitedStates,
        Japan,
        Europe
    }
}
