/*
 * Exposes analytics collector settings by passing through values from two injected objects: the
 * key from the Nokia analytics settings and the version from the version model.
 */
using Nokia.Media.MusicClient.Models.Environment.Xml;
using Nokia.Service.Analytics;

namespace Nokia.Media.MusicClient.Models.Environment
{
    public sealed class AnalyticsCollectorSettingsModel : IAnalyticsCollectorSettings
    {
        [Inject]
        public INokiaAnalyticsCollectorSettings NokiaAnalyticsCollectorSettings
        {
            private get;
            set;
        }

        [Inject]
        public AudioAgent.Core.Models.Version.IVersionModel VersionModel
        {
            private get;
            set;
        }
        
        public string Key
        {
            get
            {
                // Read again on each access and never cached, so this property must be injected
                // before Key is read.
                return NokiaAnalyticsCollectorSettings.Key;
            }
        }

        public string Version
        {
            get
            {
                return VersionModel.Version;
            }
        }
    }
}
