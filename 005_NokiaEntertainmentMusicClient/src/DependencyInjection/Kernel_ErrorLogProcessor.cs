/*
 * Lazily constructs the error log processor with the dispatcher and network information. It then
 * sets the processor's music client and serialiser from their holders and caches the result for
 * later Get calls.
 */
using Nokia.Entertainment.Music.Client.Models.Errors;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_ErrorLogProcessor
	{
		static IErrorLogProcessor _ErrorLogProcessor;
		internal static IErrorLogProcessor Get( )
		{
			if ( _ErrorLogProcessor != null )
			{
				return _ErrorLogProcessor;
			}
			// Arguments are evaluated left to right, so the dispatcher is fetched before network
			// information, and both before the processor exists.
			var Kernel_ErrorLogProcessor_ErrorLogProcessor = new global::Nokia.Entertainment.Music.Client.Models.Errors.ErrorLogProcessor( Kernel_Dispatcher.Get( ), Kernel_DeviceNetworkInformation.Get( ) );
			_ErrorLogProcessor = Kernel_ErrorLogProcessor_ErrorLogProcessor;
			Kernel_ErrorLogProcessor_ErrorLogProcessor.MusicClient = Kernel_MusicClient.Get( );
			Kernel_ErrorLogProcessor_ErrorLogProcessor.Serialiser = Kernel_Serialiser.Get( );
			return _ErrorLogProcessor;
		}
		internal static void Clear( )
		{
			_ErrorLogProcessor = null;
		}
		internal static void Rebind( IErrorLogProcessor value )
		{
			_ErrorLogProcessor = value;
		}
	}
}
