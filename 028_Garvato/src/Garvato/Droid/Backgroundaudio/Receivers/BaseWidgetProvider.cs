/*
 * Routes widget update and delete callbacks to the widget extension methods, passing GetType() so
 * that the concrete subclass, not this base class, names the provider.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using GarvaTo.Droid.BackgroundAudio.Extensions;

namespace GarvaTo.Droid.BackgroundAudio.Receivers
{
    public abstract class BaseWidgetProvider : AppWidgetProvider
    {
        public override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
            context.UpdateWidget(GetType(), appWidgetIds);
        }

        public override void OnDeleted(Context context, int[] appWidgetIds)
        {
            // Deletion passes on no ids, so the deleted appWidgetIds are dropped here.
            context.DeleteWidget(GetType());
        }
    }
}
