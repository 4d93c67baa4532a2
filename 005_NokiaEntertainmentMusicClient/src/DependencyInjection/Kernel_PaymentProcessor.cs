namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Payment;

	/// <summary>
	/// Provides a kernel singleton for the IPaymentProcessor interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_PaymentProcessor
	{
		private static IPaymentProcessor _PaymentProcessor;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IPaymentProcessor Get()
		{
			if (_PaymentProcessor != null)
			{
				return _PaymentProcessor;
			}
			
			// The dispatcher goes through the constructor, so it is resolved before the instance
			// exists and before it is cached.
			var result = new PaymentProcessor(Kernel_Dispatcher.Get());
			
			// Cached before the remaining properties are set, so re-entry during their Gets
			// returns this instance.
			_PaymentProcessor = result;
			result.AppBarVisibility = Kernel_AppBarVisibility.Get();
			result.PaymentStateModel = Kernel_PaymentStateModel.Get();
			result.StoreDownloadModel = Kernel_StoreDownloadModel.Get();
			return _PaymentProcessor;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _PaymentProcessor = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IPaymentProcessor value)
		{
			// Passing null makes the next Get build a new processor.
			_PaymentProcessor = value;
		}

	}
}
