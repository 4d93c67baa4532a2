/*
 * Declares the player home-screen widget. All behavior comes from BaseWidgetProvider, and the
 * attributes register it as an exported widget-update receiver running in the background audio
 * process, with PlayerWidgetUpdater named as its updater.
 */
using Android.App;
using Android.Content;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;

namespace GarvaTo.Droid.BackgroundAudio.Receivers
{
    [BroadcastReceiver(Exported=true, Process= "com.garvato.droid.backgroundaudio")]
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
#pragma warning disable 618
    [MetaData("android.appwidget.provider", Resource = "@xml/widget_player_provider")]
    [WidgetUpdater(typeof(PlayerWidgetUpdater))]
    public class PlayerWidgetProvider : BaseWidgetProvider
    {
    }
#pragma warning restore 618
}
