/*
 * Backs ICryptoProvider with a cached LocalUserCryptoProvider, built without arguments on the
 * first Get and reused by the application configuration and the background transfer agent.
 */
using Nokia.Entertainment.Music.Client.Models.Cryptography;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_CryptoProvider
	{
		static ICryptoProvider _CryptoProvider;
		internal static ICryptoProvider Get( )
		{
			if ( _CryptoProvider != null )
			{
				return _CryptoProvider;
			}
			var Kernel_CryptoProvider_LocalUserCryptoProvider = new global::Nokia.Entertainment.Music.Client.Models.Cryptography.LocalUserCryptoProvider( );
			_CryptoProvider = Kernel_CryptoProvider_LocalUserCryptoProvider;
			return _CryptoProvider;
		}
		internal static void Clear( )
		{
			_CryptoProvider = null;
		}
		/// <summary>
		/// Rebinding affects only later Get calls; consumers built earlier keep the provider they
		/// were given.
		/// </summary>
		internal static void Rebind( ICryptoProvider value )
		{
			_CryptoProvider = value;
		}
	}
}
