// Stand-in for Windows.Phone.System.Power.PowerSavingMode (Windows Phone 8.1).
namespace Windows.Phone.System.Power
{
    public enum PowerSavingMode
    {
        Off = 0,
        On = 1,
    }
}
