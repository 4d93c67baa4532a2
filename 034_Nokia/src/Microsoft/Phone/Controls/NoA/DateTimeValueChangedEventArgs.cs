using System;

namespace Microsoft.Phone.Controls.NoA
{
    /// <summary>The old and new value of a date picker whose value changed.</summary>
    public class DateTimeValueChangedEventArgs : EventArgs
    {
        public DateTimeValueChangedEventArgs(DateTime? oldDateTime, DateTime? newDateTime)
        {
            OldDateTime = oldDateTime;
            NewDateTime = newDateTime;
        }

        public DateTime? OldDateTime { get; private set; }

        public DateTime? NewDateTime { get; private set; }
    }
}
