/*
 * Read-only view of the user's entitlements: credit estimate, radio creation, skip and save
 * limits, high-quality audio, offline limit and upgrade state. Two events report entitlement
 * updates and credit estimate updates.
 */
using System;
using Nokia.Music.Private.Types.Config;

namespace GarvaTo.Features.Account.Entitlements
{
	public interface IUserEntitlements
	{
		decimal CreditEstimate { get; }

		bool CreateRadio { get; }

		bool GarvaTo { get; }

		SkipSettings SkipLimit { get; }

		TrackSaveSettings TrackSaveLimit { get; }

		bool HighQualityAudio { get; }

		int OfflineLimit { get; }

		bool IsUpgraded { get; }
		
		event Action<bool> EntitlementsUpdated;

		event Action<decimal> CreditEstimateUpdated;
	}
}
