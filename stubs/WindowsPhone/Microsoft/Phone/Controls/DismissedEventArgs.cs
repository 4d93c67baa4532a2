// Stand-in for the phone toolkit's Microsoft.Phone.Controls.DismissedEventArgs.
using System;

namespace Microsoft.Phone.Controls
{
    public class DismissedEventArgs : EventArgs
    {
        public DismissedEventArgs(CustomMessageBoxResult result)
        {
            Result = result;
        }

        public CustomMessageBoxResult Result { get; }
    }
}
