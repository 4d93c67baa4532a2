namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Music.Features.Protocol;

	/// <summary>
	/// Provides a kernel singleton for the IProtocolHandler interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_ProtocolHandler
	{
		private static IProtocolHandler _ProtocolHandler;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IProtocolHandler Get()
		{
			if (_ProtocolHandler != null)
			{
				return _ProtocolHandler;
			}
			
			// Built by a provider rather than wired here. If Create returns null, nothing is
			// cached and every Get calls the provider again.
			_ProtocolHandler = new ProtocolHandlerProvider().Create();
			return _ProtocolHandler;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _ProtocolHandler = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IProtocolHandler value)
		{
			// Passing null makes the next Get call the provider again.
			_ProtocolHandler = value;
		}

	}
}
