// Stand-in for Windows Phone's Microsoft.Phone.Tasks.Reminder.
namespace Microsoft.Phone.Tasks
{
    public enum Reminder
    {
        None = 0,
        AtStartTime = 1,
        FiveMinutes = 2,
        TenMinutes = 3,
        FifteenMinutes = 4,
        ThirtyMinutes = 5,
        OneHour = 6,
        OneDay = 11,
    }
}
