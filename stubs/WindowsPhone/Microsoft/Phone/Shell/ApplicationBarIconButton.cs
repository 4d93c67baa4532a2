// Stand-in for Windows Phone's Microsoft.Phone.Shell.ApplicationBarIconButton.
using System;

namespace Microsoft.Phone.Shell
{
    public class ApplicationBarIconButton : IApplicationBarIconButton
    {
        public ApplicationBarIconButton()
        {
        }

        public ApplicationBarIconButton(Uri iconUri)
        {
            IconUri = iconUri;
        }

        public Uri IconUri { get; set; }

        public bool IsEnabled { get; set; } = true;

        public string Text { get; set; }

        public event EventHandler Click;

        /// <summary>What the user's tap does (the launcher's `menu` command).</summary>
        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}
