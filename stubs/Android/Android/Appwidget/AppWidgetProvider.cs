// Stand-in for android.appwidget.AppWidgetProvider (home-screen widgets; updates are kept by the widget manager).
using Android.Content;

namespace Android.Appwidget
{
    public class AppWidgetProvider : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var manager = AppWidgetManager.GetInstance(context);
            switch (intent.Action)
            {
                case AppWidgetManager.ActionAppwidgetUpdate:
                    OnUpdate(context, manager, intent.GetIntArrayExtraOrEmpty(AppWidgetManager.ExtraAppwidgetIds));
                    break;
                case AppWidgetManager.ActionAppwidgetDeleted:
                    OnDeleted(context, intent.GetIntArrayExtraOrEmpty(AppWidgetManager.ExtraAppwidgetIds));
                    break;
                case AppWidgetManager.ActionAppwidgetEnabled:
                    OnEnabled(context);
                    break;
                case AppWidgetManager.ActionAppwidgetDisabled:
                    OnDisabled(context);
                    break;
            }
        }

        public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
        }

        public virtual void OnDeleted(Context context, int[] appWidgetIds)
        {
        }

        public virtual void OnEnabled(Context context)
        {
        }

        public virtual void OnDisabled(Context context)
        {
        }
    }
}
