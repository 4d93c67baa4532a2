using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Newtonsoft.Json.Linq;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Utilities.Culture;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Serialisation;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Views;
using Nokia.Media.MusicClient.Models.Panorama;
using Nokia.Media.MusicClient;

namespace Nokia.Media.MusicClient.Models.Environment
{
    /// <summary>
    /// Holds the store configuration for the current territory and records where it came from:
    /// cache, preload, default or remote.
    /// </summary>
    public sealed class StoreSettingsModel : StoreSettingsModelBase, IStoreSettings
    {
        private const string PreloadFilenameTemplate = "Resources.Configuration.Configuration_{0}.dat";
        private Nokia.Media.MusicClient.Models.Panorama.IPanoramaModel _panoramaModel;

        public StoreSettingsModel(IChangeApplicationCulture applicationCulture, IMusicClientLogger clientLogger, ISerialiser serialiser)
            : base(applicationCulture, clientLogger, serialiser)
        { 
        }

        /// <summary>
        /// Sets the panorama model and subscribes to its home view event
        /// </summary>
		[global::InjectAttribute]
		public IPanoramaModel PanoramaModel
        {
            get
            {
                return _panoramaModel;
            }
            set
            {
                _panoramaModel = value;
                // Each assignment adds another subscription, and a null value throws here. This
                // must be set before the culture changes, because ApplicationCultureChanged calls
                // the panorama model.
                _panoramaModel.HomeViewFetched += new EventHandler<PanoramaEventArgs>(OnMusicConfigurationResponse);
            }
        }

        public void Initialise()
        {
            // A cached configuration takes precedence while it is the application territory's (the
            // audio agent takes its territory from it). The bundled resource is read when nothing
            // is cached or the cache is another territory's, as on a change of territory.
            if (!LoadCacheFromIsolatedStorage() || !string.Equals(this.LoadedTerritory, this.ApplicationCulture.Territory, StringComparison.OrdinalIgnoreCase))
            {
                LoadFromEmbeddedResource(this.ApplicationCulture.Territory);
            }
        }

        /// <summary>
        /// When the application language/territory is changed we need to fetch data specific for that content market
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void ApplicationCultureChanged(object sender, System.EventArgs e)
        {
            string newTerritory = this.ApplicationCulture.Territory;
            // The comparison ignores case, so a switch such as "gb" to "GB" neither reloads nor
            // refetches.
            if (!string.Equals(newTerritory, this.LoadedTerritory, StringComparison.OrdinalIgnoreCase))
            {
                LoadFromEmbeddedResource(newTerritory);
                // The Home view is consumed by multiple models 
                _panoramaModel.FetchHomeViewAsync();
            }
        } 


        private StoreConfiguration BuildDefaultConfiguration(string territory)
        {
            StoreConfiguration config = new StoreConfiguration
            {
                MusicClientConfiguration = new MusicClientConfiguration
                {
                    Territory = territory,
                    // we must prevent the client from prompting for the NPS survey until we know the NPS config data subtype
                    NpsDisabled = true                     
                },
                FeatureConfiguration = BuildDefaultFeatureConfiguration(),
                ClientOfferings = new PremiumOfferings()
            };

            return config;
        }
 
        #region preload

        private void LoadFromEmbeddedResource(string territory)
        {
            string storeConfigurationContent = null;

            try
            {
                // For example, territory "GB" gives
                // "Resources.Configuration.Configuration_GB.dat".
                string filename = string.Format(PreloadFilenameTemplate, territory);
                Assembly thisAssm = Assembly.GetExecutingAssembly();

                storeConfigurationContent = thisAssm.GetStringResource(filename);
            }
            catch (IOException)
            {
                // the configuration file might as not be present in the assembly for that territory
            }

            // A null or empty result, whether the resource is missing or the IOException was
            // caught, counts as an unsupported territory.
            if (!string.IsNullOrEmpty(storeConfigurationContent))
            {
                try
                {
                    HomeView homeView = new HomeView();
                    JObject jSettings = JObject.Parse(storeConfigurationContent);
                    homeView.FromJToken(jSettings, null);
                    // The territory is always taken from the current culture, whatever the file
                    // contains.
                    homeView.Configuration.Territory = this.ApplicationCulture.Territory;

                    DataDataOrigin = MusicClientConfigurationDataOrigin.Preload;
                    StoreConfiguration config = new StoreConfiguration
                    {
                        MusicClientConfiguration = homeView.Configuration,
                        FeatureConfiguration = homeView.DefaultFeatures,
                        ClientOfferings = homeView.PremiumOfferings,
                    };

                    AssignConfiguration(config, false);
                }
                catch (Exception ex)
                {
                    // A parse or mapping failure falls back to defaults, just like a missing file.
                    Logger.Warning(this, "Territory pre-baked StoreConfiguration unavailable '{0}' '{1}'", territory, ex);

                    // we couldn't load the file but this is a supported territory
                    DataDataOrigin = MusicClientConfigurationDataOrigin.Default;
                    StoreConfiguration config = BuildDefaultConfiguration(territory);
                    AssignConfiguration(config, false);
                }
            }
            else
            {
                // not a supported territory
                DataDataOrigin = MusicClientConfigurationDataOrigin.Default;
                StoreConfiguration config = BuildDefaultConfiguration(territory);
                AssignConfiguration(config, false);
            }
        }

        #endregion

        #region MusicConfigurationModel event handlers

        /// <summary>
        /// A response with an error status leaves the current configuration unchanged.
        /// </summary>
        private void OnMusicConfigurationResponse(object sender, PanoramaEventArgs eventArgs)
        {            
            if (!eventArgs.ErrorStatus.HasValue)
            {
                   HomeView homeView = eventArgs.HomeView;                
                   // StoreNotFound replaces even a cached configuration with defaults. The origin
                   // is marked Remote because that answer came from the server.
                   if (eventArgs.HomeView.StoreNotFound)
                    {
                        DataDataOrigin = MusicClientConfigurationDataOrigin.Remote;
                        StoreConfiguration config = BuildDefaultConfiguration(this.ApplicationCulture.Territory);
                        AssignConfiguration(config, false);
                    }
                    // priotity remote->preload->default, respect priority               
                    else if (DataDataOrigin != MusicClientConfigurationDataOrigin.Cache
                        && (homeView.Configuration.Territory == null || string.Equals(homeView.Configuration.Territory, this.ApplicationCulture.Territory, StringComparison.OrdinalIgnoreCase)))
                    {
                        // Remote data replaces preload or default data, but never a cached
                        // configuration, and only for the current territory (a home view fetched
                        // before a change of territory can arrive last; the audio agent takes its
                        // territory from the cache). The territory is filled in only when the
                        // response omits it.
                        if (homeView.Configuration.Territory == null)
                        {
                            homeView.Configuration.Territory = this.ApplicationCulture.Territory;
                        }

                        DataDataOrigin = MusicClientConfigurationDataOrigin.Remote;
                        StoreConfiguration config = new StoreConfiguration
                        {
                            MusicClientConfiguration = homeView.Configuration,
                            FeatureConfiguration = homeView.DefaultFeatures,
                            ClientOfferings = homeView.PremiumOfferings
                        };

                        AssignConfiguration(config, false);
                    }                           
            }

            StoreSettingsDebug.WriteLine("Leaving OnMusicConfigurationResponse method");
        }
        #endregion
    }
}
