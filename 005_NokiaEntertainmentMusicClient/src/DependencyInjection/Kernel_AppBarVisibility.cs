namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Application;

	/// <summary>
	/// Provides a kernel singleton for the IAppBarVisibility interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_AppBarVisibility
	{
		/// <summary>
		/// AppBarVisibility has no injected dependencies; PaymentProcessor receives the instance
		/// cached here.
		/// </summary>
		private static IAppBarVisibility _AppBarVisibility;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IAppBarVisibility Get()
		{
			if (_AppBarVisibility != null)
			{
				return _AppBarVisibility;
			}
			
			var result = new AppBarVisibility();
			
			_AppBarVisibility = result;
			return _AppBarVisibility;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _AppBarVisibility = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IAppBarVisibility value)
		{
			// Objects such as PaymentProcessor that already took the old instance keep it after a
			// rebind.
			_AppBarVisibility = value;
		}

	}
}
