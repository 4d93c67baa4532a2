using System.Data.Linq;

namespace Nokia.Media.AudioAgent.Core.Data
{
	public class DataConstants
	{
		/// <summary>
		/// Radio station expiry in days.
		/// </summary>
		public const int RadioStationExpiryDays = 30;

		/// <summary>
		/// Stations are refreshed after 20 days, ten days before the 30-day expiry, so a station in
		/// use should not lapse.
		/// </summary>
		public const int RadioStationAutoRefreshAfterDays = 20;

		public const int RadioStationExpiryWarningDays = 20;
	}
}
