namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Radio.History;

	/// <summary>
	/// Provides a kernel singleton for the IRadioHistory interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_RadioHistory
	{
		private static IRadioHistory _RadioHistory;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IRadioHistory Get()
		{
			if (_RadioHistory != null)
			{
				return _RadioHistory;
			}
			
			// The dispatcher is a constructor argument, so it is resolved before this history is
			// cached.
			var result = new RadioHistory(Kernel_Dispatcher.Get());
			
			// Cached before the data context and player are set, so re-entry while they are built
			// returns this instance.
			_RadioHistory = result;
			result.RadioHistoryDataContext = Kernel_RadioHistoryDataContext.Get();
			result.CommonPlayer = Kernel_CommonPlayer.Get();
			return _RadioHistory;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _RadioHistory = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IRadioHistory value)
		{
			// Passing null behaves like Clear.
			_RadioHistory = value;
		}

	}
}
