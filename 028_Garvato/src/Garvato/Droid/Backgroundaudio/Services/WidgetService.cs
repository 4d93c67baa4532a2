using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Cirrious.CrossCore;
using GarvaTo.Droid.BackgroundAudio.ClientSpecific;
using GarvaTo.Droid.BackgroundAudio.Extensions;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.BackgroundAudio.Services
{
    /// <summary>
    /// Carries out widget operations in the background audio process: each widget provider names
    /// its updater ([WidgetUpdater]), which is made once and then updates, clears or (when the
    /// widgets are deleted) drops the provider's widgets.
    /// </summary>
    [Service(Process = "com.garvato.droid.backgroundaudio")]
    public class WidgetService : ServiceBase
    {
        private readonly Dictionary<Type, IWidgetUpdater> _updaters = new Dictionary<Type, IWidgetUpdater>();

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent == null)
            {
                return StartCommandResult.NotSticky;
            }

            var providerType = Type.GetType(intent.GetStringExtra(WidgetExtensions.ComponentType) ?? string.Empty);
            if (providerType == null)
            {
                Logger.Warning(this, "Widget operation for an unknown provider");
                return StartCommandResult.NotSticky;
            }

            var action = (WidgetActionType)intent.GetIntExtra(WidgetExtensions.ActionTypeKey, (int)WidgetActionType.Update);
            switch (action)
            {
                case WidgetActionType.Update:
                    UpdaterFor(providerType)?.Update(intent.GetIntArrayExtra(WidgetExtensions.WidgetIds));
                    break;
                case WidgetActionType.Clear:
                    UpdaterFor(providerType)?.Clear();
                    break;
                case WidgetActionType.Delete:
                    IWidgetUpdater updater;
                    if (_updaters.TryGetValue(providerType, out updater))
                    {
                        _updaters.Remove(providerType);
                        updater.Dispose();
                    }
                    break;
            }

            return StartCommandResult.NotSticky;
        }

        public override void OnDestroy()
        {
            foreach (var updater in _updaters.Values)
            {
                updater.Dispose();
            }

            _updaters.Clear();
            base.OnDestroy();
        }

        private IWidgetUpdater UpdaterFor(Type providerType)
        {
            IWidgetUpdater updater;
            if (_updaters.TryGetValue(providerType, out updater))
            {
                return updater;
            }

            var attribute = providerType.GetCustomAttribute<WidgetUpdaterAttribute>();
            if (attribute == null)
            {
                Logger.Warning(this, "{0} names no widget updater", providerType.Name);
                return null;
            }

            updater = (IWidgetUpdater)Mvx.IocConstruct(attribute.UpdaterType);
            _updaters[providerType] = updater;
            return updater;
        }
    }
}
