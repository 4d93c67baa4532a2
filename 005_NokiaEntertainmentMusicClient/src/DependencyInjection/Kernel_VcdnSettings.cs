/*
 * Caches one VcdnSettings object, created without arguments or injected properties; the genre
 * image provider reads it through this Get.
 */
using Nokia.Entertainment.Music.Client.Models.Environment.Xml;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_VcdnSettings
	{
		static IVcdnSettings _VcdnSettings;
		internal static IVcdnSettings Get( )
		{
			if ( _VcdnSettings != null )
			{
				return _VcdnSettings;
			}
			var Kernel_VcdnSettings_VcdnSettings = new global::Nokia.Entertainment.Music.Client.Models.Environment.Xml.VcdnSettings( );
			_VcdnSettings = Kernel_VcdnSettings_VcdnSettings;
			return _VcdnSettings;
		}
		internal static void Clear( )
		{
			_VcdnSettings = null;
		}
		/// <summary>
		/// A rebound value is returned by later Get calls as long as it is not null.
		/// </summary>
		internal static void Rebind( IVcdnSettings value )
		{
			_VcdnSettings = value;
		}
	}
}
