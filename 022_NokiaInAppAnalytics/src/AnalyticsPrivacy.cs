using Nokia.InAppAnalytics.Internal.API;
using Nokia.InAppAnalytics.Internal.Data; // DataManager
using Nokia.InAppAnalytics.Internal.Data.Client;
using Nokia.InAppAnalytics.Internal.Data.Global;
using Nokia.InAppAnalytics.Internal.Logging;
using Nokia.InAppAnalytics.Internal.Storage;
using Nokia.InAppAnalytics.Internal.Utilities;

namespace Nokia.InAppAnalytics
{
  /// <summary>
  /// This class abstracts all the privacy related features found in the UIEP client.
  /// </summary>
  public class AnalyticsPrivacy
  {
    /// <summary>
    /// The behavioural configurations that consent handling can follow.
    /// </summary>
    public enum ConsentConfiguration
    {
      /// <summary>
      /// The in-application consent setting wholly controls analytics activity.
      /// </summary>
      ApplicationSpecificImprovementProgram = 0,

      /// <summary>
      /// Consent is governed centrally, together with the device's setting.
      /// </summary>
      CentralizedProductImprovementProgram = 1,
    }
    
    private readonly Analytics analytics;
    private readonly ClientData clientData;

    internal AnalyticsPrivacy(Analytics analytics)
    {
      this.analytics = analytics;
      this.clientData = analytics.Data.ClientSpecificData;
    }

    /// <summary>
    /// Is the application operating under maximum or minimimum possible privacy mode?
    /// </summary>
    public bool IsAnonymous
    {
      get
      {
        LoggingManager.InfoEntry(LogCategory.API);
        // Reads the current stored setting, so a value just assigned through the setter may not
        // show here yet, because changes are queued.
        bool val = this.clientData.AnonymousSettings.IsAnonymous;
        LoggingManager.InfoExit(LogCategory.API, "IsAnonymous: {0}", val);
        return val;
      }

      set
      {
        LoggingManager.InfoEntry(LogCategory.API, "value: {0}", value);
        // The change is queued on the Analytics instance instead of being applied here.
        this.analytics.QueueAnonymousModeChanged(value);
        LoggingManager.InfoExit(LogCategory.API, "value: {0}", value);
      }
    }

    /// <summary>
    /// The user's consent-status in regard to the application specific improvement
    /// program.
    ///
    /// Only applies under <see cref="ConsentConfiguration.ApplicationSpecificImprovementProgram"/>;
    /// otherwise it reads as <see cref="AnalyticsConsentStatus.OptedOut"/> and
    /// new values are ignored.
    /// </summary>
    public AnalyticsConsentStatus ApplicationSpecificConsent
    {
      get
      {
        LoggingManager.InfoEntry(LogCategory.API, "config: {0}", this.SecondaryDataConsentConfiguration);
        // Under any other configuration the getter reports OptedOut without reading storage.
        AnalyticsConsentStatus returnValue = AnalyticsConsentStatus.OptedOut;
        if (ConsentConfiguration.ApplicationSpecificImprovementProgram
            == this.SecondaryDataConsentConfiguration)
        {
          // Persistent global data is shared across the process, so it is read under its lock.
          lock (DataManager.ProcessGlobalData.Lock)
          {
            GlobalDataPersistent analyticsSettings = DataManager.ProcessGlobalData.Persistent;
            returnValue = analyticsSettings.ApplicationSpecificConsentStatus;
          }
        }
        LoggingManager.InfoExit(LogCategory.API, "consentStatus: {0}", returnValue);
        return returnValue;
      }

      set
      {
        LoggingManager.InfoEntry(LogCategory.API, 
          "consentStatus: {0}, config: {1}", value, this.SecondaryDataConsentConfiguration);
        // Validation runs before the configuration check, so invalid values are rejected even when
        // they would be ignored.
        ConsentUtils.Validate(value);
        if (ConsentConfiguration.ApplicationSpecificImprovementProgram
          == this.SecondaryDataConsentConfiguration)
        {
          ApplyNewApplicationConsent(value);
        }
        else
        {
          LoggingManager.Warn("Ignoring app-specific consent because this device is central-consent aware");
        }
        // Logs the value read back, which can differ from the value requested.
        LoggingManager.InfoExit(LogCategory.API, "consentStatus: {0}, config: {1}", 
          this.ApplicationSpecificConsent, this.SecondaryDataConsentConfiguration);
      }
    }

    /// <summary>
    /// Which behavioural configuration should this API's client deploy?
    /// Currently always the application specific configuration.
    /// </summary>
    public ConsentConfiguration SecondaryDataConsentConfiguration
    {
      get
      {
        // Always the application-specific configuration, so the central branches above are never
        // taken.
        return ConsentConfiguration.ApplicationSpecificImprovementProgram;
      }
    }

    private void ApplyNewApplicationConsent(AnalyticsConsentStatus newConsentProposal)
    {
      LoggingManager.InfoEntry(
        LogCategory.API,
        "newConsentProposal: {0}",
        newConsentProposal);

      bool savedSettings = false;
      GlobalData globalData = DataManager.ProcessGlobalData;
      lock (globalData.Lock)
      {
        GlobalDataPersistent analyticsSettings = globalData.Persistent;
        AnalyticsConsentStatus analyticsConsent = analyticsSettings.ApplicationSpecificConsentStatus;
        // Setting the current value again saves settings but skips the identifier reset and the
        // broadcast.
        savedSettings = analyticsConsent != newConsentProposal;
        if (savedSettings)
        {
          LoggingManager.Info(
            LogCategory.API,
            "consent status has changed, new consent status: {0}",
            newConsentProposal);

          analyticsSettings.ApplicationSpecificConsentStatus = newConsentProposal;

          switch (newConsentProposal)
          {
            case AnalyticsConsentStatus.OptedOut:
              // do nothing
              break;
            case AnalyticsConsentStatus.OptedIn:
              // Opting in gives fresh user identifiers.
              globalData.Identifiers.ResetUserIdentifiers();
              break;
          }
        }
      }
      // Called outside the lock and even when nothing changed.
      AnalyticsSettingsStore.SaveGlobalSettings();
      if (savedSettings)
      {
        ApiInstanceManager apiHandle = ApiInstanceManager.Handle;
        // Listeners are told only when the stored consent actually changed.
        apiHandle.BeginBroadcastLoggingStateChanged(newConsentProposal);
      }

      LoggingManager.InfoExit(LogCategory.API, "newConsentProposal: {0}", newConsentProposal);
    }
  }
}
