/*
 * Reports music analytics as enabled exactly when the injected privacy settings allow secondary
 * data capture, and reads that value live on every get.
 */
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Music.Features.UserHistory;
using System;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory
{
    public class UserHistoryAnalyticsSettings : IAnalyticsSettings
    {
        [Inject]
        public IPrivacySettings PrivacySettings { get; set; }

        public bool MusicAnalyticsEnabled
        {
            get
            {
                return PrivacySettings.SecondaryDataCaptureEnabled;
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }
}
