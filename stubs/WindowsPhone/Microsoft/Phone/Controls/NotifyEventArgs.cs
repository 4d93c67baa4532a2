// Stand-in for Windows Phone's Microsoft.Phone.Controls.NotifyEventArgs (WebBrowser.ScriptNotify).
using System;

namespace Microsoft.Phone.Controls
{
    public class NotifyEventArgs : EventArgs
    {
        public NotifyEventArgs(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
