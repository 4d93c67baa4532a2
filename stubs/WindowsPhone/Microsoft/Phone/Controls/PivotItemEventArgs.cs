// Stand-in for Windows Phone's Microsoft.Phone.Controls.PivotItemEventArgs.
using System;

namespace Microsoft.Phone.Controls
{
    public class PivotItemEventArgs : EventArgs
    {
        public PivotItemEventArgs()
        {
        }

        public PivotItemEventArgs(PivotItem item)
        {
            Item = item;
        }

        public PivotItem Item { get; }
    }
}
