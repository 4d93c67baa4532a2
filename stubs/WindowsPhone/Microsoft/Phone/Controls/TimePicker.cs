// Stand-in for the phone toolkit's Microsoft.Phone.Controls.TimePicker.
using System;

namespace Microsoft.Phone.Controls
{
    public class TimePicker : DateTimePickerBase
    {
        public TimePicker()
        {
            Value = DateTime.Now;
        }

        internal override string DefaultFormat => "{0:t}";
    }
}
