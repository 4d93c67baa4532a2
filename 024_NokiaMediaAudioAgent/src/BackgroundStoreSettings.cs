/*
 * Loads cached store settings from isolated storage and, only when that load succeeds, switches
 * the application culture to the loaded territory; feature updates and culture-change
 * notifications do nothing here.
 */
namespace Nokia.Media.AudioAgent
{
    using Nokia.Media.AudioAgent.Core.Models.Logging;
    using Nokia.Utilities.Culture;
    using Nokia.Utilities.Serialisation;
    using Nokia.Media.MusicClient.Models.Environment;
    using Nokia.Music.Private.Types.Config;

    public class BackgroundStoreSettings : StoreSettingsModelBase, IStoreSettings
    {
        public BackgroundStoreSettings(IChangeApplicationCulture applicationCulture, IMusicClientLogger clientLogger, ISerialiser serialiser)
            : base(applicationCulture, clientLogger, serialiser)
        {
        }

        public void Initialise()
        {
            // When nothing is loaded, the current territory is left as it is, so Initialise has no
            // effect.
            if(this.LoadCacheFromIsolatedStorage())
            {
                this.ApplicationCulture.ChangeTerritory(this.LoadedTerritory);
            }
        }

        public void UpdateFeaturesFromSubscription( FeatureConfiguration features )
        {
        }

        /// <summary>
        /// The override has an empty body, so a culture change starts no further work in this
        /// class.
        /// </summary>
        protected override void ApplicationCultureChanged(object sender, System.EventArgs e)
        {
        }
    }
}
