/*
 * Keeps the user's privacy consent state and the switch for secondary analytics capture. Consent
 * is a version number stored in application settings and compared with the built-in
 * PrivacyVersionNumber. Secondary capture is a flag bit in the collector's RecordingLevel. It is
 * mirrored into the shared client settings, which the constructor seeds from the current bit.
 */
using System;
using Nokia.Service.Analytics;
using Nokia.Utilities.Phone.Application;
using Nokia.Media.AudioAgent.Core.Models;

namespace Nokia.Media.MusicClient.Models.Analytics
{
    public sealed class PrivacySettings : IPrivacySettings
    {
        private readonly IAnalyticsCollector _analyticsCollector;
        private readonly IApplicationSettings _applicationSettings;
        private readonly IClientSharedSettingsProvider _clientSharedSettings;
        /// <summary>
        /// Raising this makes IsNewPrivacyAgreement true for users who stored a lower version,
        /// until PersistPrivacyAgreementVersion saves the new one.
        /// </summary>
        private const int PrivacyVersionNumber = 1;
        private const string AcceptedPrivacyVersionNumber = "acceptedPrivacyVersionNumberKey";
        public event EventHandler<EventArgs> SecondaryDataCaptureEnabledChanged; 

        public PrivacySettings(IAnalyticsCollector analyticsCollector, IApplicationSettings applicationSettings, IClientSharedSettingsProvider clientSharedSettings)
        {
            _analyticsCollector = analyticsCollector;
            _applicationSettings = applicationSettings;
            _clientSharedSettings = clientSharedSettings;

            clientSharedSettings.Initialize(x => x.SecondaryRecordingLevel = this.SecondaryDataCaptureEnabled);

        }

        /// <summary>
        /// True when no version has been stored or the stored one is older. Against version 1, a
        /// stored 0 gives true and a stored 1 gives false.
        /// </summary>
        public bool IsNewPrivacyAgreement
        {
            get
            {
                if (_applicationSettings.Contains(AcceptedPrivacyVersionNumber))
                {
                    var acceptedPrivacyVersionNumber = _applicationSettings.Get<int>(AcceptedPrivacyVersionNumber);
                    if (PrivacyVersionNumber > acceptedPrivacyVersionNumber)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
                return false;
            }
        }
        
        public bool SecondaryDataCaptureEnabled
		{
			get
			{
				return ((_analyticsCollector.RecordingLevel & LogLevel.Secondary) == LogLevel.Secondary); 
			}
			set
            {
                // Only a real change writes the shared settings, flips the bit and raises the
                // event. Setting the current value does nothing.
                if (!SecondaryDataCaptureEnabledSet(value))
				{
                    this._clientSharedSettings.GetAndUpdate(x => x.SecondaryRecordingLevel = value);
                    if (value)
        {
					_analyticsCollector.RecordingLevel |= LogLevel.Secondary;
				}
				else
				{
					_analyticsCollector.RecordingLevel &= ~LogLevel.Secondary;
				}

                    if (this.SecondaryDataCaptureEnabledChanged != null)
				{
                        this.SecondaryDataCaptureEnabledChanged(this, new EventArgs());
                    }
                }
            }
        }

		public void PersistPrivacyAgreementVersion()
		{
			_applicationSettings.Set(AcceptedPrivacyVersionNumber, PrivacyVersionNumber);
		}

		/// <summary>
		/// True when the Secondary bit already matches the request. OR-ing in a bit that is already
		/// set, or masking out one that is already clear, leaves RecordingLevel unchanged.
		/// </summary>
		private bool SecondaryDataCaptureEnabledSet(bool secondaryDataCaptureEnabled)
		{
            if (secondaryDataCaptureEnabled)
            {
                return _analyticsCollector.RecordingLevel == (_analyticsCollector.RecordingLevel | LogLevel.Secondary);
            }
				return _analyticsCollector.RecordingLevel == (_analyticsCollector.RecordingLevel & ~LogLevel.Secondary);

        }
	}
}
