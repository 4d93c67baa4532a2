// Stand-in for Windows Phone's Microsoft.Phone.Shell.ApplicationBarMenuItem.
using System;

namespace Microsoft.Phone.Shell
{
    public class ApplicationBarMenuItem : IApplicationBarMenuItem
    {
        public ApplicationBarMenuItem()
        {
        }

        public ApplicationBarMenuItem(string text)
        {
            Text = text;
        }

        public bool IsEnabled { get; set; } = true;

        public string Text { get; set; }

        public event EventHandler Click;

        /// <summary>What the user's tap does (the launcher's `menu` command).</summary>
        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}
