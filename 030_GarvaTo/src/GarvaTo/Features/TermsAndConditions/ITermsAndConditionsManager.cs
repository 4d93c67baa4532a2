/*
 * Reports whether new terms are available and records acceptance, and is initialised through
 * IInitialisable.
 */
using GarvaTo.Features.Utilities;

namespace GarvaTo.Features.TermsAndConditions
{
	public interface ITermsAndConditionsManager : IInitialisable
	{
		bool IsNewTermsAndConditionsAvailable { get; }
		void AcceptTermsAndConditions();
	}
}
