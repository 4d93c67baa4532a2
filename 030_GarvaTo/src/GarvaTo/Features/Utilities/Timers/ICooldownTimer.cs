/*
 * Cooldown that is configured by Set, fed by Receive and awaited through Wait.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Utilities.Timers
{
	public interface ICooldownTimer
	{
		void Set(TimeSpan cooldownPeriod, TimeSpan cooldownWait);

		void Receive();

		Task Wait();
	}
}
