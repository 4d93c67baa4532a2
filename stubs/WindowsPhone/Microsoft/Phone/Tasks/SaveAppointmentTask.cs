// Stand-in for Windows Phone's Microsoft.Phone.Tasks.SaveAppointmentTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class SaveAppointmentTask
    {
        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public string Subject { get; set; }

        public string Location { get; set; }

        public string Details { get; set; }

        public bool IsAllDayEvent { get; set; }

        public Microsoft.Phone.UserData.AppointmentStatus AppointmentStatus { get; set; }

        public Reminder Reminder { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("SaveAppointmentTask", "Subject=" + Subject + " StartTime=" + StartTime + " Location=" + Location);
        }
    }
}
