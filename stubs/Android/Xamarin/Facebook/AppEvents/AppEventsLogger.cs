// Stand-in for the Facebook SDK's AppEventsLogger (events are logged to the host's log only).
using Android.Content;

namespace Xamarin.Facebook.AppEvents
{
    public class AppEventsLogger : Java.Lang.Object
    {
        public static void ActivateApp(Context context)
        {
        }

        public static AppEventsLogger NewLogger(Context context)
        {
            return new AppEventsLogger();
        }

        public void LogEvent(string eventName)
        {
        }

        public void LogEvent(string eventName, Android.OS.Bundle parameters)
        {
        }
    }
}
