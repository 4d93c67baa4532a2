using System;
using Nokia.Analytics.Internal.Core;
using Nokia.Analytics.Internal.Data;
using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Privacy.Consent.Source;
using Nokia.Analytics.Internal.Privacy.Consent.Utilities;
using Nokia.Analytics.Internal.Enums;
using Nokia.Analytics.Internal.Privacy.Consent.Framework;
using Nokia.Analytics.Internal.Data.Global;

namespace Nokia.Analytics
{
	/// <summary>
	/// Allows settings related to user privacy and consent to be set and retrieved. This object acts
	/// as an interface between your code and the Analytics consent mechanism.
	/// </summary>
	/// 
	/// <remarks>
	/// The consent mechanism is a fundamental part of Analytics where end-user data collection is concerned.
	/// 
	/// The overall consent mechanism has the form of a scoreboard where there are a number of different entities 
	/// that have may have bearing upon whether Analytics collects data from the device. 
	/// </remarks>
	public class AnalyticsPrivacy
	{
		/// <summary>
		/// Flags used to retrieve the current consent configuration.
		/// </summary>
		[Flags]
		public enum ConfigurationFlags
		{
			/// <summary>
			/// The product improvements programme has been disabled for all applications.
			/// </summary>
			CentralizedProductImprovementProgrammeDisabled = 0x0001,

			/// <summary>
			/// The product improvements programme has been enabled for all applications.
			/// </summary>
			CentralizedProductImprovementProgrammeEnabled = 0x0002,
			
#pragma warning disable 1591
			/// <summary>
			/// The four primary-consent values are single bits; Configuration always ORs exactly
			/// one of them into its result.
			/// </summary>
			PrimaryConsentNotApplicable = 0x0010,
			
			PrimaryConsentNotRequestedFromConsumer = 0x0020,
			
			PrimaryConsentNotAccepted = 0x0040,
			
			PrimaryConsentAccepted = 0x0080,
#pragma warning restore 1591

			/// <summary>
			/// Consumer has not been consulted about product improvement programme.
			/// </summary>
			ProductImprovementConsentNotRequestedFromConsumer = 0x1000,

			/// <summary>
			/// Consumer has been consulted about product improvement programme, 
			/// and has chosen not to participate.
			/// </summary>
			ProductImprovementConsentNotAccepted = 0x2000,

			/// <summary>
			/// Consumer has been consulted about product improvement programme, 
			/// and has agreed to participate.
			/// </summary>
			ProductImprovementConsentAccepted = 0x4000
		}

		/// <summary>
		/// Two-way answer derived from Configuration for SecondaryDataConsentConfiguration; the
		/// numeric values 0 and 1 are part of the public contract.
		/// </summary>
		public enum ConsentConfiguration
		{
			ApplicationSpecificImprovementProgram = 0,
			CentralizedProductImprovementProgram = 1
		}

		private readonly ClientData clientData;
		private readonly AnalyticsHandle analytics;

		/// <summary>
		/// Caches the handle's client data once, so this object keeps reading the client data that
		/// existed at construction.
		/// </summary>
		internal AnalyticsPrivacy(AnalyticsHandle analytics)
		{
			this.analytics  = analytics;
			clientData		= analytics.Data.ClientSpecificData;
		}

		/// <summary>
		/// Determines whether Analytics has been set to anonymous mode, which will not share information with the server.
		/// 
		/// Anonymous mode is off by default, meaning the device will be identified when a call to 
		/// Analytics Send() is executed. 
		/// 
		/// If the device is switched to anonymous mode, then a call to Send() will send anonymous data and reset the unique
		/// identifier. When switching back to 'identifyable' mode, a new identity will be assigned.
		/// </summary>
		public bool IsAnonymous
		{
			// Reads the stored setting directly; a change queued through the setter is not visible
			// here until the queued change has been applied.
			get
			{
				return clientData.AnonymousSettings.IsAnonymous;
			}
			set
			{
				// Setting the mode before initialization throws InvalidOperationException, and
				// nothing is queued.
				EnsureInitialized();
				// The change is queued on the handle rather than applied here, so the setter
				// returns before the mode has changed.
				analytics.QueueAnonymousModeChanged(value);
			}
		}

		internal ConsentSource ActiveConsentSource
		{
			get
			{
				// Always resolves through the process-wide handle, not through the handle this
				// object was built with.
				return HandleManager.Handle.ConsentManager;
			}
		}

		internal ConsentSourceType ActiveConsentSourceType
		{
			get
			{
				ConsentSource consentSource = ActiveConsentSource;
				ConsentSourceType sourceType = consentSource.SourceType;
				return sourceType;
			}
		}

		/// <summary>
		/// Application-specific consent. When the device has a consent level set, and is participating in the product 
		/// improvements program, this value allows the application to specifically opt-in. Note that opting-in does not
		/// necessarily mean the device will de-anonymize.
		/// 
		/// Default value is <see cref="AnalyticsConsentStatus.NotYetSet" />.
		/// 
		/// This value is storged and persists across process restarts.
		/// </summary>
		public AnalyticsConsentStatus ApplicationSpecificConsent
		{
			// When the device supplies consent, this always reports NotYetSet, whatever secondary
			// status the stored state holds. Any other source type reports the stored secondary
			// status.
			get
			{
				AnalyticsConsentStatus value = AnalyticsConsentStatus.OptedOut;
				GlobalData globalData = DataManager.ProcessGlobalData;
				// Reading the source type inside the global lock keeps the stored state and the
				// source type consistent for the answer.
				lock (globalData.Lock)
				{
					ConsentState state = globalData.Privacy.ConsentStatus;
					switch (ActiveConsentSourceType)
					{
						case ConsentSourceType.Device:
							value = AnalyticsConsentStatus.NotYetSet;
							break;
						case ConsentSourceType.Application:
						default:
							value = state.SecondaryConsentStatus;
							break;
					}
				}
				return value;
			}
			set
			{
				// Validation runs before the initialization check, so an invalid value is rejected
				// even when the handle is uninitialized.
				ConsentUtilities.ValidateSecondaryConsent(value);

				EnsureInitialized();

				GlobalData globalData = DataManager.ProcessGlobalData;
				// Clone-modify-handoff happens under the global lock, so no other writer can
				// change the state between the read and the handoff.
				lock (globalData.Lock)
				{
					ConsentState state = globalData.Privacy.ConsentStatus; // eg device state 
					// The stored state is not changed here; only the clone is modified and handed
					// to the consent source.
					ConsentState newState = state.Clone(); // our new state
					newState.SecondaryConsentStatus = value;
					// Any application-initiated change moves the source to Application and makes
					// primary consent NotApplicable, whatever the device state was.
					newState.Type = ConsentSourceType.Application;
					newState.PrimaryConsentStatus = PrimaryConsentStatus.NotApplicable;
					newState.ModifiedTime = DateTime.UtcNow;
					ActiveConsentSource.HandleApplicationInitiatedConsentChange(newState);
				}
			}
		}

		[Obsolete ("See Analytics.PrivacyInfo.CentralConsentStatus")]
		public ConsentConfiguration SecondaryDataConsentConfiguration
		{
			get
			{
				ConfigurationFlags flags = Configuration;
				// Only the Enabled bit decides this. Any other result, including Disabled, maps to
				// ApplicationSpecificImprovementProgram.
				return (flags & ConfigurationFlags.CentralizedProductImprovementProgrammeEnabled) == ConfigurationFlags.CentralizedProductImprovementProgrammeEnabled ?
					ConsentConfiguration.CentralizedProductImprovementProgram : ConsentConfiguration.ApplicationSpecificImprovementProgram;
			}
		}

		/// <summary>
		/// Flags describing the overall state of the consent configuration. The normal configuration is to 
		/// have the centralized product imrovements programme, but with consent 'not yet set'. This means that
		/// the consumer has not been consulted, and the application will remain anonymous.
		/// </summary>
		/// 
		public ConfigurationFlags Configuration
		{
			get
			{
				// Starts as Disabled, so a source type other than Device or Application still
				// yields the Disabled bit.
				ConfigurationFlags flags = ConfigurationFlags.CentralizedProductImprovementProgrammeDisabled;
				GlobalData globalData = DataManager.ProcessGlobalData;
				lock (globalData.Lock)
				{
					var consentState = globalData.Privacy.ConsentStatus;

					// This switch assigns rather than ORs, so exactly one of Enabled or Disabled
					// ends up in the result.
					switch (consentState.Type)
					{
						case ConsentSourceType.Device:
							flags = ConfigurationFlags.CentralizedProductImprovementProgrammeEnabled;
							break;
						case ConsentSourceType.Application:
							flags = ConfigurationFlags.CentralizedProductImprovementProgrammeDisabled;
							break;
					}

					// Any primary status not listed, not only a refusal, is reported as
					// PrimaryConsentNotAccepted.
					switch (consentState.PrimaryConsentStatus)
					{
						case PrimaryConsentStatus.NotApplicable:
							flags |= ConfigurationFlags.PrimaryConsentNotApplicable;
							break;
						case PrimaryConsentStatus.NotYetSet:
							flags |= ConfigurationFlags.PrimaryConsentNotRequestedFromConsumer;
							break;
						case PrimaryConsentStatus.Accepted:
							flags |= ConfigurationFlags.PrimaryConsentAccepted;
							break;
						default:
							flags |= ConfigurationFlags.PrimaryConsentNotAccepted;
							break;
					}

					// Example: a Device source with primary NotYetSet and secondary NotYetSet
					// gives 0x0002 | 0x0020 | 0x1000 = 0x1022.
					switch (consentState.SecondaryConsentStatus)
					{
						case AnalyticsConsentStatus.NotYetSet:
							flags |= ConfigurationFlags.ProductImprovementConsentNotRequestedFromConsumer;
							break;
						case AnalyticsConsentStatus.OptedIn:
							flags |= ConfigurationFlags.ProductImprovementConsentAccepted;
							break;
						case AnalyticsConsentStatus.OptedOut:
						default:
							flags |= ConfigurationFlags.ProductImprovementConsentNotAccepted;
							break;
					}
				}
				return flags;
			}
		}

		/// <summary>
		/// Guards public setters that must not act before AnalyticsHandle.Initialize() has run.
		/// </summary>
		private void EnsureInitialized()
		{
			if (clientData.IsInitialized == false)
			{
				throw new InvalidOperationException("API misuse detected - call AnalyticsHandle.Initialize() first");
			}
		}

	}
}
