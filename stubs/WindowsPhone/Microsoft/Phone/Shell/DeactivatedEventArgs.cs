// Stand-in for Windows Phone's Microsoft.Phone.Shell.DeactivatedEventArgs.
using System;

namespace Microsoft.Phone.Shell
{
    public sealed class DeactivatedEventArgs : EventArgs
    {
        public DeactivationReason Reason { get; internal set; }
    }
}
