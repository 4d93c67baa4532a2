// Stand-in for the phone toolkit's Microsoft.Phone.Controls.DismissingEventArgs.
using System.ComponentModel;

namespace Microsoft.Phone.Controls
{
    public class DismissingEventArgs : CancelEventArgs
    {
        public DismissingEventArgs(CustomMessageBoxResult result)
        {
            Result = result;
        }

        public CustomMessageBoxResult Result { get; }
    }
}
