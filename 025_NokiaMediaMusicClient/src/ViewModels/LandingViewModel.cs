/*
 * Decides whether the app may run on this device: a manufacturer on a fixed list is accepted, and
 * the emulator is always accepted.
 */
using System.Linq;
using Microsoft.Devices;

namespace Nokia.Media.MusicClient.ViewModels
{
	/// <summary>
	/// Built-in app initialization view model.
	/// </summary>
	public class LandingViewModel
	{
		private static System.Collections.Generic.IEnumerable<string> AllowedManufacturers
		{
			get
			{
				return new[] { "XXXX".ToLowerInvariant(), "NOKIA".ToLowerInvariant(), "MICROSOFT".ToLowerInvariant() };
			}
		}

		public bool IsAllowedDevice(DeviceType deviceType, string manufacturer)
		{
			// Both sides are lower-cased with the invariant culture, so "Nokia" matches; a null
			// manufacturer throws before the emulator test runs.
			return AllowedManufacturers.Contains(manufacturer.ToLowerInvariant()) || deviceType == DeviceType.Emulator;
		}
	}
}
