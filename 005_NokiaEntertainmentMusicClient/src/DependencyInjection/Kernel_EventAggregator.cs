namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.PubSub;

	/// <summary>
	/// Provides a kernel singleton for the IEventAggregator interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_EventAggregator
	{
		/// <summary>
		/// One aggregator is shared by every subscriber and publisher that gets it here.
		/// </summary>
		private static IEventAggregator _EventAggregator;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IEventAggregator Get()
		{
			if (_EventAggregator != null)
			{
				return _EventAggregator;
			}
			
			var result = new EventAggregator();
			
			_EventAggregator = result;
			return _EventAggregator;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 // After Clear, the next Get makes a new aggregator; objects already holding the old
			 // one keep it.
			 _EventAggregator = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IEventAggregator value)
		{
			_EventAggregator = value;
		}

	}
}
