/*
 * Helpers for RemoteViews that set view properties by method name and attach pending intents to
 * clicks. Each helper does nothing when given null views.
 */
namespace GarvaTo.Droid.BackgroundAudio.Extensions
{
	using Android.App;
	using Android.Content;
	using Android.Net;
    using Android.Widget;
	using Java.Lang;

	public static class RemoteViewsExtensions
	{
		public static void SetEnabled(
			this RemoteViews remoteViews, int resId, bool isEnabled)
		{
			if (remoteViews == null)
			{
				return;
			}

			// Sets only the alpha, where 255 is opaque and 128 about half transparent. Click
			// handling is unchanged.
			remoteViews.SetInt(resId, "setAlpha", isEnabled ? 255 : 128);
		}

		public static void SetBackground(
			this RemoteViews remoteViews, int viewId, int resid)
		{
			if (remoteViews == null)
			{
				return;
			}

			remoteViews.SetInt(viewId, "setBackgroundResource", resid);
		}

		public static void AddOnClickAction<T>(
            this RemoteViews remoteViews,
            Context context,
			int resourceId,
            string actionType,
            int requestCode,
			string command = "com.android.music.musicservicecommand")
		{
			if (remoteViews == null)
			{
				return;
			}

			// An explicit intent to component T, carrying the command string as its action and the
			// action type in the extra "command".
			using (var messageIntent = new Intent(context, Class.FromType(typeof(T))))
			{
                messageIntent.SetAction(command);
                messageIntent.PutExtra("command", actionType);
                // Android matches pending intents by request code and intent while ignoring
                // extras, so each button needs its own requestCode. UpdateCurrent replaces the
                // extras of a matching pending intent.
                var pendingIntent = PendingIntent.GetBroadcast(
					context, requestCode, messageIntent, PendingIntentFlags.UpdateCurrent);
				remoteViews.SetOnClickPendingIntent(resourceId, pendingIntent);
			}
		}

		public static void AddOnClick(
			this RemoteViews remoteViews, Context context, int resId, int code, string deepLink)
		{
			if (remoteViews == null)
			{
				return;
			}

			using (var messageIntent = new Intent())
			{
				// The activity is named by a class name string within the context's package, and
				// the deep link goes in as the intent data.
				messageIntent.SetClassName(context, "garvato.droid.views.SplashScreenView");
				messageIntent.SetData(Uri.Parse(deepLink));
				var pendingIntent = PendingIntent.GetActivity(
					context, code, messageIntent, PendingIntentFlags.UpdateCurrent);
				remoteViews.SetOnClickPendingIntent(resId, pendingIntent);
			}
		}
	}
}
