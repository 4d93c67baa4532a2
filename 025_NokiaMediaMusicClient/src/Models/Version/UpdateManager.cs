namespace Nokia.Media.MusicClient.Models.Version
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.Phone.Tasks;
    using Music.Features.SoftwareUpdate;
    using Music.Features.Utilities;
    using Nokia.Media.AudioAgent.Core.Models.Logging;
    using Nokia.Media.AudioAgent.Core.Models.Version;
    using Nokia.Media.MusicClient.Models.CommonFeatures;
    using Nokia.Utilities.Phone.Application;

    /// <summary>
    /// Provides a mechanism for checking for updates and launching the application update page.
    /// </summary>
    public sealed class UpdateManager : PropertyChangedRaisingBase, IUpdateManager
    {
        // Type Fields
        private const string FirstUseDateKey = "updateManager_FirstUseTimestamp";

        // Instance Fields
        private bool showUpdateMessage;
        private IUpdateEngine update;

        // Properties
        [Inject]
        public IApplicationSettings ApplicationSettings { private get; set; }
        [Inject]
        public IMusicClientLogger ClientLogger { protected get; set; }
        [Inject]
        public IFeatureInjection FeatureInjection { get; set; }
        [Inject]
        public IVersionModel VersionModel { get; set; }        

        /// <summary>
        /// True if we should show a software update message for this client version. No multi threading allowed, update manager will screw up.
        /// </summary>
        public bool ShowUpdateMessage
        {
            get
            {
                return this.showUpdateMessage;
            }

            private set
            {
                // The property-changed event fires only on a real change.
                if (this.showUpdateMessage != value)
                {
                    this.showUpdateMessage = value;
                    this.RaisePropertyChanged("ShowUpdateMessage");
                }
            }
        }

        private string ClientIdentifier
        {
            get
            {
                const string ManifestFilename = "WMAppManifest.xml";
                var manifest = XDocument.Load(ManifestFilename);
                // The manifest is reloaded on every access. FirstOrDefault yields null when there
                // is no App element, which becomes the FormatException below.
                var productId =
                    manifest.Descendants("App")
                    .Select(app => app.Attribute("ProductID").Value)
                    .FirstOrDefault();

                if (string.IsNullOrEmpty(productId))
                {
                    throw new FormatException(String.Format("App tag not found in {0} ", ManifestFilename));
                }

                return productId;
            }
        }

        private IUpdateEngine Update
        {
            get
            {
                // The engine is created once, and the UpdateAvailable handler is attached only at
                // creation, so it is never subscribed twice.
                if (this.update == null)
                {
                    this.update = this.FeatureInjection.CreateUpdateEngine();
                    this.update.UpdateAvailable += this.OnUpdateAvailable;
                }

                return this.update;
            }
        }                

        // Methods
        public void CheckForUpdate()
        {
            // On the very first call, the current UTC time is stored and no update check runs. The
            // engine is only configured and asked (which raises UpdateAvailable when the service
            // offers a newer version) on a later call, once the first-use date exists.
            var firstUseDate = DateTime.UtcNow;
            if (this.ApplicationSettings.Contains(FirstUseDateKey))
            {
                firstUseDate = this.ApplicationSettings.Get<DateTime>(FirstUseDateKey);

                var clientVersion = this.VersionModel.Version;
                this.Update.Configure(firstUseDate, clientVersion);
                this.Update.CheckUpdateAsync();
            }
            else
            {
                this.ApplicationSettings.Set(FirstUseDateKey, firstUseDate);
            }
        }

        public void LaunchUpdate()
        {
            // ClientIdentifier is read here, outside the try below, so a missing or unreadable
            // manifest surfaces to the caller as an exception.
            var marketplaceTask = new MarketplaceDetailTask
            {
                ContentType = MarketplaceContentType.Applications,
                ContentIdentifier = this.ClientIdentifier
            };
            
            try
            {
                marketplaceTask.Show();
            }
            catch (InvalidOperationException ex)
            {
                // Show throws InvalidOperationException when the app is no longer active, for
                // example on a second tap. This case is logged and otherwise ignored.
                this.ClientLogger.LogAsync(ex, ClientLogCategory.MarketPlace, false, new KeyValuePair<string, string>("note", "Application was not active when task was fired (doubleclick)."));
            }
        }
        
        private void OnUpdateAvailable(UpdateResponse response)
        {
            // Any type other than None turns the message on, and a None response turns it back
            // off.
            this.ShowUpdateMessage = response.Type != UpdateType.None;
        }        
    }
}
