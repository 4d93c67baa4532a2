// Stand-in for Windows Phone's Microsoft.Phone.Controls.ObscuredEventArgs.
using System;

namespace Microsoft.Phone.Controls
{
    public sealed class ObscuredEventArgs : EventArgs
    {
        public bool IsLocked { get; internal set; }
    }
}
