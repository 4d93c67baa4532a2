/*
 * Lazily assembles the notification manager from the exception logger, dispatcher, shared tablet
 * settings and message dialog. It is cached, so every Get returns the same manager until the field
 * is cleared or rebound.
 */
using Nokia.Entertainment.Music.Client.Models.Notification;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_NotificationManager
	{
		static INotificationManager _NotificationManager;
		internal static INotificationManager Get( )
		{
			if ( _NotificationManager != null )
			{
				return _NotificationManager;
			}
			var Kernel_NotificationManager_NotificationManager = new global::Nokia.Entertainment.Music.Client.Models.Notification.NotificationManager( );
			_NotificationManager = Kernel_NotificationManager_NotificationManager;
			Kernel_NotificationManager_NotificationManager.ExceptionLog = Kernel_ExceptionLogger.Get( );
			Kernel_NotificationManager_NotificationManager.Dispatch = Kernel_Dispatcher.Get( );
			// Kernel_ApplicationSettingsTablet.Get may build the settings object here, which in
			// turn resolves analytics, settings service and version model before this assignment
			// completes.
			Kernel_NotificationManager_NotificationManager.ApplicationSettingsTablet = Kernel_ApplicationSettingsTablet.Get( );
			Kernel_NotificationManager_NotificationManager.MessageDialog = Kernel_MessageDialog.Get( );
			return _NotificationManager;
		}
		internal static void Clear( )
		{
			_NotificationManager = null;
		}
		internal static void Rebind( INotificationManager value )
		{
			_NotificationManager = value;
		}
	}
}
