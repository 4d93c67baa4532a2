// Stand-in for Windows Phone's Microsoft.Phone.Shell.RunningInBackgroundEventArgs.
using System;

namespace Microsoft.Phone.Shell
{
    public sealed class RunningInBackgroundEventArgs : EventArgs
    {
    }
}
