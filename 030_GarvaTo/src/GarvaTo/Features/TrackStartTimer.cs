/*
 * Defines a timing analytics collector that adds only a constructor, so all of its behavior comes
 * from its base class.
 */
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors.Timers;
using GarvaTo.Features.ClientSpecific;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Types;

namespace GarvaTo.Features
{
	public class TrackStartTimer : TimingAnalyticsCollectorBase
	{
		/// <summary>
		/// Passes all four dependencies unchanged to the base constructor.
		/// </summary>
		public TrackStartTimer(IAnalyticsEngine engine, IClock clock, UserEventTarget target, IDeviceDetails deviceDetails)
			: base(engine, clock, target, deviceDetails)
		{
		}
	}
}
