// Stand-in for Windows Phone's Microsoft.Phone.Shell.ClosingEventArgs.
using System;

namespace Microsoft.Phone.Shell
{
    public sealed class ClosingEventArgs : EventArgs
    {

    }
}
