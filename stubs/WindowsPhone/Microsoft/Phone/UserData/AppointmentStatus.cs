// Stand-in for Windows Phone's Microsoft.Phone.UserData.AppointmentStatus.
namespace Microsoft.Phone.UserData
{
    public enum AppointmentStatus
    {
        Free = 0,
        Tentative = 1,
        Busy = 2,
        OutOfOffice = 3,
    }
}
