namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	using Nokia.Music.Features.Notifications;

	/// <summary>
	/// Provides a kernel singleton for the INotificationInbox interface
	/// </summary>
	[CoverageExclude]
	internal static class Kernel_NotificationInbox
	{
		private static INotificationInbox _NotificationInbox;

		/// <summary>
		/// Provides an instance based on the ISingletonProvider implementation
		/// </summary>
		internal static INotificationInbox Get()
		{
			if (_NotificationInbox != null)
			{
				return _NotificationInbox;
			}
			
			// Built by a provider. If Create returns null, nothing is cached and each Get calls
			// the provider again.
			_NotificationInbox = new NotificationInboxProvider().Create();
			return _NotificationInbox;
		}

		/// <summary>
		/// Clear the binding, and allow for a new binding to be created. No binding remains after this method is called.
		/// </summary>
		internal static void Clear()
		{
			 _NotificationInbox = null;
		}

		/// <summary>
		/// Clear the previous binding and then rebind using the specified instance.
		/// </summary>
		/// <param name="value">The instance that should be used. Should not be null.</param>
		internal static void Rebind(INotificationInbox value)
		{
			// Passing null makes the next Get call the provider again.
			_NotificationInbox = value;
		}

	}
}
