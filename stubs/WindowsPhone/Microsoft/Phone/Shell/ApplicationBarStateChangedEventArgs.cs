// Stand-in for Windows Phone's Microsoft.Phone.Shell.ApplicationBarStateChangedEventArgs.
using System;

namespace Microsoft.Phone.Shell
{
    public class ApplicationBarStateChangedEventArgs : EventArgs
    {
        public ApplicationBarStateChangedEventArgs(bool isMenuVisible)
        {
            IsMenuVisible = isMenuVisible;
        }

        public bool IsMenuVisible { get; }
    }
}
