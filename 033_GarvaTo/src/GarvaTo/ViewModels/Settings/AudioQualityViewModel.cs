/*
 * View model for the audio quality settings page. Its two boolean properties read and write the
 * cellular and Wi-Fi high-quality flags on the injected application settings, and each setter then
 * reports the new value through the navigation analytics collector. It also builds a two-item list
 * of HQAudioSetting entries that share the same settings and collector instances.
 */
using GarvaTo.Features;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Strings;

namespace GarvaTo.ViewModels.Settings
{
    public class AudioQualityViewModel : BaseViewModel
    {
        public OptimisedObservableCollection<HQAudioSetting> HQAudioSettingsList { get; private set; }

        private IApplicationSettings _applicationSettings;

        private INavigationAnalyticsCollector _navigationAnalyticsCollector;

        public AudioQualityViewModel(IApplicationSettings applicationSettings, INavigationAnalyticsCollector navigationAnalyticsCollector)
        {
            this._applicationSettings = applicationSettings;
            _navigationAnalyticsCollector = navigationAnalyticsCollector;

            HQAudioSettingsList = new OptimisedObservableCollection<HQAudioSetting>();
            // The mobile data entry is added before the Wi-Fi entry, so it sits at index 0 of the
            // list.
            HQAudioSettingsList.Add(new HQAudioSetting(_applicationSettings, _navigationAnalyticsCollector, Translation.IOS_HQAudioClusterMobileDataToggleLabel));
            HQAudioSettingsList.Add(new HQAudioSetting(_applicationSettings, _navigationAnalyticsCollector, Translation.IOS_HQAudioClusterWIFIToggleLabel));
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.QualitySettingsPage; }
        }

        public bool UseHighQualityOverCellular
        {
            get { return _applicationSettings.UseHighQualityOverCellular; }
            set
            {
                _applicationSettings.UseHighQualityOverCellular = value;
                // The setting is stored before the analytics call, and the call runs on every
                // assignment, even when the value does not change.
                SubmitAnalytics(NavigationControl.QualitySettingsUseHighQualityOverCellular, value);
            }
        }

        public bool UseHighQualityOverWifi
        {
            get { return _applicationSettings.UseHighQualityOverWiFi; }
            set
            {
                _applicationSettings.UseHighQualityOverWiFi = value;
                SubmitAnalytics(NavigationControl.QualitySettingsUseHighQualityOverWiFi, value);
            }
        }

        /// <summary>
        /// Each change is reported with three collector calls in order: the control, then the value
        /// as the text "True" or "False", then RegisterEndPoint.
        /// </summary>
        private void SubmitAnalytics(NavigationControl navigationControl, bool value)
        {
            _navigationAnalyticsCollector.RegisterControl(navigationControl);
            _navigationAnalyticsCollector.RegisterSourceTag(value.ToString());
            _navigationAnalyticsCollector.RegisterEndPoint();
        }
    }
}
