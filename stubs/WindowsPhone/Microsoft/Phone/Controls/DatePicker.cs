// Stand-in for the phone toolkit's Microsoft.Phone.Controls.DatePicker.
using System;

namespace Microsoft.Phone.Controls
{
    public class DatePicker : DateTimePickerBase
    {
        public DatePicker()
        {
            Value = DateTime.Today;
        }

        internal override string DefaultFormat => "{0:d}";
    }
}
