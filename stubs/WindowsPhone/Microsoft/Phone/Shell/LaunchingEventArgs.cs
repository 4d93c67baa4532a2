// Stand-in for Windows Phone's Microsoft.Phone.Shell.LaunchingEventArgs.
using System;

namespace Microsoft.Phone.Shell
{
    public sealed class LaunchingEventArgs : EventArgs
    {

    }
}
