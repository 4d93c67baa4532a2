namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Account;

	/// <summary>
	/// Provides a kernel singleton for the IUserEntitlementFailureHandler interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_UserEntitlementFailureHandler
	{
		private static IUserEntitlementFailureHandler _UserEntitlementFailureHandler;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IUserEntitlementFailureHandler Get()
		{
			if (_UserEntitlementFailureHandler != null)
			{
				return _UserEntitlementFailureHandler;
			}
			
			var result = new UserEntitlementFailureHandler();
			
			// Cached before wiring so that a dependency reaching back to this handler during its
			// own Get receives this instance rather than recursing.
			_UserEntitlementFailureHandler = result;
			result.MessageDialog = Kernel_MessageDialog.Get();
			// SettingFlyouts is resolved through its own kernel, so a Rebind there decides which
			// flyouts this handler receives.
			result.SettingFlyouts = Kernel_SettingFlyouts.Get();
			result.Account = Kernel_Account.Get();
			result.Dispatcher = Kernel_Dispatcher.Get();
			return _UserEntitlementFailureHandler;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _UserEntitlementFailureHandler = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IUserEntitlementFailureHandler value)
		{
			// Rebinding does not update objects that already took the old instance during their
			// own Get.
			_UserEntitlementFailureHandler = value;
		}

	}
}
