/*
 * Contract for privacy consent: a settable secondary data capture flag with a change event, plus
 * privacy agreement version tracking.
 */
using System;

namespace Nokia.Media.MusicClient.Models.Analytics
{
    public interface IPrivacySettings
    {
        event EventHandler<EventArgs> SecondaryDataCaptureEnabledChanged;

        bool IsNewPrivacyAgreement { get; }

        bool SecondaryDataCaptureEnabled { get; set; }
        
        void PersistPrivacyAgreementVersion();
    }
}
