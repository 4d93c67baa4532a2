/*
 * Extends the read-only entitlements with setters for the credit estimate and for the standard and
 * upgraded feature sets, plus switches to upgrade or downgrade.
 */
using Nokia.Music.Private.Types.Config;

namespace GarvaTo.Features.Account.Entitlements
{
	public interface ISetUserEntitlements : IUserEntitlements
	{
		void SetCreditEstimate(decimal credit);

		void SetStandardEntitlement(FeatureConfiguration features);

		void SetUpgradedEntitlement(FeatureConfiguration features);

		void Downgrade();

		void Upgrade();

		bool CanUpgrade { get; }
	}
}
