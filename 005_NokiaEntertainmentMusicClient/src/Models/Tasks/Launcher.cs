using System;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Environment.Xml;

namespace Nokia.Entertainment.Music.Client.Models.Tasks
{
    /// <summary>
    /// Opens URIs with the system's handler (browser, store, mail).
    /// </summary>
    internal sealed class Launcher : ILauncher
    {
        private readonly INokiaAccountSettings _accountSettings = new NokiaAccountSettings();

        public async Task<bool> LaunchUriAsync(Uri uri)
        {
            if (uri == null)
            {
                return false;
            }

            try
            {
                return await Windows.System.Launcher.LaunchUriAsync(uri);
            }
            catch (Exception e)
            {
                Logger.Error(this, "Launching {0} failed: {1}", uri, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Opens the help and support page the account settings name; false when they name none.
        /// </summary>
        public Task<bool> LaunchSupportAsync()
        {
            Uri supportUri;
            if (!Uri.TryCreate(_accountSettings.SupportUrl, UriKind.Absolute, out supportUri))
            {
                Logger.Warning(this, "No support page is configured.");
                return Task.FromResult(false);
            }

            return LaunchUriAsync(supportUri);
        }
    }
}
