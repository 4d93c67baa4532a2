// Stand-in for the phone toolkit's Microsoft.Phone.Controls.DateTimeValueChangedEventArgs.
using System;

namespace Microsoft.Phone.Controls
{
    public class DateTimeValueChangedEventArgs : EventArgs
    {
        public DateTimeValueChangedEventArgs(DateTime? oldDateTime, DateTime? newDateTime)
        {
            OldDateTime = oldDateTime;
            NewDateTime = newDateTime;
        }

        public DateTime? OldDateTime { get; }

        public DateTime? NewDateTime { get; }
    }
}
