/*
 * Lazily creates the background transfer agent around the dispatcher and injects the crypto
 * provider, a download operation factory and network information. The offline radio station
 * provider receives this cached agent as a constructor argument.
 */
using Nokia.Entertainment.Music.Client.Models.Download;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_BackgroundTransferAgent
	{
		static IBackgroundTransferAgent _BackgroundTransferAgent;
		internal static IBackgroundTransferAgent Get( )
		{
			if ( _BackgroundTransferAgent != null )
			{
				return _BackgroundTransferAgent;
			}
			var Kernel_BackgroundTransferAgent_BackgroundTransferAgent = new global::Nokia.Entertainment.Music.Client.Models.Download.BackgroundTransferAgent( Kernel_Dispatcher.Get( ) );
			_BackgroundTransferAgent = Kernel_BackgroundTransferAgent_BackgroundTransferAgent;
			// This is the crypto provider cached by Kernel_CryptoProvider, so this agent and the
			// application configuration hold the same instance unless it is cleared or rebound
			// between their builds.
			Kernel_BackgroundTransferAgent_BackgroundTransferAgent.CryptoProvider = Kernel_CryptoProvider.Get( );
			Kernel_BackgroundTransferAgent_BackgroundTransferAgent.DownloadOperationFactory = Kernel_DownloadOperationFactory.Get( );
			Kernel_BackgroundTransferAgent_BackgroundTransferAgent.DeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get( );
			return _BackgroundTransferAgent;
		}
		internal static void Clear( )
		{
			_BackgroundTransferAgent = null;
		}
		internal static void Rebind( IBackgroundTransferAgent value )
		{
			_BackgroundTransferAgent = value;
		}
	}
}
