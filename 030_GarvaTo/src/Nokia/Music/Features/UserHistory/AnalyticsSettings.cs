/*
 * Exposes analytics settings backed by an application settings store. The constructor rejects a
 * null store with an ArgumentNullException naming the applicationSettings parameter, so an
 * instance never holds a null store reference.
 */
using Nokia.Music.Features.ClientSpecific;
using System;
using Nokia.Music.Features.Utilities;

namespace Nokia.Music.Features.UserHistory
{
    public sealed class AnalyticsSettings : IAnalyticsSettings
    {
        private readonly IApplicationSettings _applicationSettings;

        public AnalyticsSettings(IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                throw new ArgumentNullException("applicationSettings");
            }
            _applicationSettings = applicationSettings;
        }

        public bool MusicAnalyticsEnabled
        {
            get
            {
                return true;
            }
            set
            {

            }
        }
    }
}
