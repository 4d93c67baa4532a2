namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Music.Features.Protocol;

	/// <summary>
	/// Provides a kernel singleton for the IProtocolRedirector interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_ProtocolRedirector
	{
		private static IProtocolRedirector _ProtocolRedirector;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IProtocolRedirector Get()
		{
			if (_ProtocolRedirector != null)
			{
				return _ProtocolRedirector;
			}
			
			var result = new Nokia.Entertainment.Music.Client.Models.Protocol.ProtocolRedirector();
			
			// Cached before wiring; the redirector depends on RadioPlayer, which has a long
			// dependency chain, and an early cache stops any re-entry from building a second
			// redirector.
			_ProtocolRedirector = result;
			result.ProtocolHandler = Kernel_ProtocolHandler.Get();
			result.EventAggregator = Kernel_EventAggregator.Get();
			result.Dispatch = Kernel_Dispatcher.Get();
			// Whatever RadioPlayer is bound at this moment stays in this redirector even if
			// RadioPlayer is later cleared or rebound.
			result.RadioPlayer = Kernel_RadioPlayer.Get();
			result.Navigation = Kernel_Navigation.Get();
			return _ProtocolRedirector;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _ProtocolRedirector = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IProtocolRedirector value)
		{
			_ProtocolRedirector = value;
		}

	}
}
