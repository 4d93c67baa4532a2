namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Entertainment.Music.Client.Models.Inbox;

	/// <summary>
	/// Provides a kernel singleton for the IInbox interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_Inbox
	{
		private static IInbox _Inbox;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static IInbox Get()
		{
			if (_Inbox != null)
			{
				return _Inbox;
			}
			
			// The dispatcher is resolved before construction, so the inbox is not cached while it
			// is built.
			var result = new Inbox(Kernel_Dispatcher.Get());
			
			// Cached before wiring so re-entry during the four dependency Gets returns this
			// instance.
			_Inbox = result;
			result.ApplicationProgress = Kernel_ApplicationProgress.Get();
			result.Account = Kernel_Account.Get();
			result.NotificationManager = Kernel_NotificationManager.Get();
			result.NotificationInbox = Kernel_NotificationInbox.Get();
			return _Inbox;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _Inbox = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(IInbox value)
		{
			// Passing null makes the next Get build a new inbox.
			_Inbox = value;
		}

	}
}
