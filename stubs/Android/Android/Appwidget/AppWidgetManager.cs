// Stand-in for android.appwidget.AppWidgetManager: one home-screen widget per provider can be placed (the launcher's
// `widget` command); updates are kept and printed, and its buttons' pending intents can be sent.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;

namespace Android.Appwidget
{
    public class AppWidgetManager : Java.Lang.Object
    {
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public const string ActionAppwidgetDeleted = "android.appwidget.action.APPWIDGET_DELETED";
        public const string ActionAppwidgetEnabled = "android.appwidget.action.APPWIDGET_ENABLED";
        public const string ActionAppwidgetDisabled = "android.appwidget.action.APPWIDGET_DISABLED";
        public const string ExtraAppwidgetIds = "appWidgetIds";
        public const string ExtraAppwidgetId = "appWidgetId";

        private static readonly AppWidgetManager Shared = new AppWidgetManager();
        private readonly Dictionary<string, List<int>> _placed = new Dictionary<string, List<int>>();
        private readonly Dictionary<int, RemoteViews> _views = new Dictionary<int, RemoteViews>();
        private int _nextId;

        public static AppWidgetManager GetInstance(Context context)
        {
            return Shared;
        }

        public static AppWidgetManager Instance
        {
            get { return Shared; }
        }

        /// <summary>The user places a widget of the provider class on the home screen.</summary>
        public int Place(string providerClassName)
        {
            int id = ++_nextId;
            if (!_placed.TryGetValue(providerClassName, out var ids)) _placed[providerClassName] = ids = new List<int>();
            ids.Add(id);
            return id;
        }

        public int[] GetAppWidgetIds(ComponentName provider)
        {
            return _placed.TryGetValue(provider.ClassName, out var ids) ? ids.ToArray() : new int[0];
        }

        public void UpdateAppWidget(int appWidgetId, RemoteViews views)
        {
            _views[appWidgetId] = views;
            StandIn.Android.AndroidHost.Current.Write("[widget " + appWidgetId + "] " + views?.Describe());
        }

        public void UpdateAppWidget(int[] appWidgetIds, RemoteViews views)
        {
            foreach (var id in appWidgetIds) UpdateAppWidget(id, views);
        }

        public void UpdateAppWidget(ComponentName provider, RemoteViews views)
        {
            UpdateAppWidget(GetAppWidgetIds(provider), views);
        }

        public void PartiallyUpdateAppWidget(int appWidgetId, RemoteViews views)
        {
            UpdateAppWidget(appWidgetId, views);
        }

        public void PartiallyUpdateAppWidget(int[] appWidgetIds, RemoteViews views)
        {
            UpdateAppWidget(appWidgetIds, views);
        }

        public RemoteViews ViewsOf(int appWidgetId)
        {
            return _views.TryGetValue(appWidgetId, out var views) ? views : null;
        }

        public IEnumerable<int> AllWidgetIds
        {
            get { return _placed.Values.SelectMany(v => v); }
        }
    }
}
