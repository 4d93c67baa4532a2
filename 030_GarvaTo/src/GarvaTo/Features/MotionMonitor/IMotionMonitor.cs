using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using GarvaTo.Features.Utilities;

namespace GarvaTo.Features.MotionMonitor
{
    /// <summary>
    /// Gives access to the device's motion readings.
    /// </summary>
    public interface IMotionMonitor : IInitialisable
    {
        /// <summary>
        /// This device is capable of a motion monitor.
        /// </summary>
		Task<bool> IsSupportedAsync();

		/// <summary>
		/// Check IsSupportedAsync before asking for a reading.
		/// </summary>
		Task<MotionReading> GetCurrentReadingAsync();
	}
}
