/*
 * Backs IToastNotification with a cached ToastNotificationModel whose NavigationService comes from
 * Kernel_Navigation; the offline radio station provider receives it from here.
 */
using Nokia.Entertainment.Music.Client.Models.Notification;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
	[CoverageExclude]
	internal static class Kernel_ToastNotification
	{
		static IToastNotification _ToastNotification;
		internal static IToastNotification Get( )
		{
			if ( _ToastNotification != null )
			{
				return _ToastNotification;
			}
			var Kernel_ToastNotification_ToastNotificationModel = new global::Nokia.Entertainment.Music.Client.Models.Notification.ToastNotificationModel( );
			// The field is typed as the interface, so Rebind may substitute any
			// IToastNotification, not only a ToastNotificationModel.
			_ToastNotification = Kernel_ToastNotification_ToastNotificationModel;
			Kernel_ToastNotification_ToastNotificationModel.NavigationService = Kernel_Navigation.Get( );
			return _ToastNotification;
		}
		internal static void Clear( )
		{
			_ToastNotification = null;
		}
		internal static void Rebind( IToastNotification value )
		{
			_ToastNotification = value;
		}
	}
}
