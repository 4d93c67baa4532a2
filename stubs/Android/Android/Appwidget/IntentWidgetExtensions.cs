// Stand-in support: reads a widget-id array extra (empty when absent).
using Android.Content;

namespace Android.Appwidget
{
    internal static class IntentWidgetExtensions
    {
        public static int[] GetIntArrayExtraOrEmpty(this Intent intent, string name)
        {
            return intent.Extras?.GetIntArray(name) ?? new int[0];
        }
    }
}
