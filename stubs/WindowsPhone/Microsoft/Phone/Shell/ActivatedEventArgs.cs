// Stand-in for Windows Phone's Microsoft.Phone.Shell.ActivatedEventArgs.
using System;

namespace Microsoft.Phone.Shell
{
    public sealed class ActivatedEventArgs : EventArgs
    {
        public bool IsApplicationInstancePreserved { get; internal set; } = true;
    }
}
