/*
 * Sends widget update, delete and clear requests to WidgetService. Every public overload funnels
 * into ExecuteWidgetOperation, which builds one intent carrying the operation as an int, the
 * provider type's assembly-qualified name and optional widget ids, then starts the service. The
 * generic overloads restrict the provider to BaseWidgetProvider subclasses, while the Type
 * overloads accept any type.
 */
using System;
using Android.Content;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Droid.BackgroundAudio.Receivers;
using GarvaTo.Droid.BackgroundAudio.Services;

namespace GarvaTo.Droid.BackgroundAudio.Extensions
{
    public static class WidgetExtensions
    {
        public static string ActionTypeKey = "ActionType";
        public static string ComponentType = "ComponentType";
        public static string WidgetIds = "Ids";

        public static void UpdateWidget(this Context context, Type providerType, int[] widgetIds = null)
        {
            ExecuteWidgetOperation(context, WidgetActionType.Update, providerType, widgetIds);
        }

        public static void DeleteWidget(this Context context, Type providerType)
        {
            ExecuteWidgetOperation(context, WidgetActionType.Delete, providerType);
        }

        public static void ClearWidget(this Context context, Type providerType)
        {
            ExecuteWidgetOperation(context, WidgetActionType.Clear, providerType);
        }

        public static void UpdateWidget<T>(this Context context, int[] widgetIds = null) where T : BaseWidgetProvider
        {
            ExecuteWidgetOperation(context, WidgetActionType.Update, typeof (T), widgetIds);
        }

        public static void DeleteWidget<T>(this Context context) where T : BaseWidgetProvider
        {
            ExecuteWidgetOperation(context, WidgetActionType.Delete, typeof (T));
        }

        public static void ClearWidget<T>(this Context context) where T : BaseWidgetProvider
        {
            ExecuteWidgetOperation(context, WidgetActionType.Clear, typeof (T));
        }

        private static void ExecuteWidgetOperation(Context context, WidgetActionType operationType, Type providerType, int[] ids = null)
        {
            var intent = new Intent(context, typeof(WidgetService));
            intent.PutExtra(ActionTypeKey, (int)operationType);
            // Passing the assembly-qualified name rather than the Type keeps this extra a plain
            // string, which an intent extra can carry.
            intent.PutExtra(ComponentType, providerType.AssemblyQualifiedName);
            // For delete and clear the ids stay null, so a null int array is put into this extra.
            intent.PutExtra(WidgetIds, ids);
            context.StartService(intent);
        }
    }
}
