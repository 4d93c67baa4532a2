/*
 * Registers player analytics sources and offers an asynchronous flush.
 */
using System.Threading.Tasks;
using GarvaTo.Features.Player;

namespace GarvaTo.Features.UserHistory
{
	public interface IUserAnalytics
	{
		void RegisterEventGenerator(IPlayerAnalytics playerAnalytics);

		Task FlushAsync();
	}
}
