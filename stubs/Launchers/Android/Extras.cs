// Launcher verbs beyond the GUIDE's common ones: entry points a phone user (or the system) has that `tap`/`type` do not
// cover.
//   enter NAME             the keyboard's enter/search key in NAME (a search box submits its query)
//   hold NAME              touch and hold (long click; opens a registered context menu)
//   scroll NAME            scroll a list to its end (endless lists load their next page)
//   notifications          list the notifications shown
//   notification ID [ACTION]  tap notification ID (its content), or one of its action buttons by title
//   media KEY              a headset/media button: playpause, play, pause, next, previous, stop
//   widget                 place the app's player widget on the home screen (and update it)
//   push K=V;K=V           a push message arrives (GCM data; "from" may be given too)
//   net wifi|mobile|none   the device's network changes
//   location LAT,LON|none  the device's position (for location-aware requests)
//   submit NAME K=V&K=V    submit the form of web view NAME with those fields
//   follow NAME URL        follow a link of web view NAME
//   launched               list intents the app sent outside itself (browser, store, settings)
//   background / foreground   the user leaves the app and comes back
//   requests               the requests the music-service stand-in answered since the last `requests`
//   up                     the action bar's home/up button (opens the navigation drawer on the main page)
//   suggest TEXT           the phone's search box asks the app's search-suggestions provider for TEXT (prints its rows)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Webkit;
using StandIn.Android;

namespace StandIn.AndroidLauncher
{
    internal static class Extras
    {
        public static bool Run(AndroidCommands commands, AndroidHost host, string verb, string argument, TextWriter output)
        {
            argument = (argument ?? string.Empty).Trim();
            switch (verb.ToLowerInvariant())
            {
                case "enter":
                    var typeable = commands.FindView(argument) as ITypeable ?? throw new InvalidOperationException(argument + " takes no typed text");
                    typeable.Enter();
                    return true;
                case "hold":
                    commands.FindView(argument).PerformLongClick();
                    return true;
                case "scroll":
                    var list = commands.FindView(argument) as RecyclerView ?? throw new InvalidOperationException(argument + " is not a scrolling list");
                    list.ScrollToEnd();
                    return true;
                case "suggest":
                    Suggest(host, argument, output);
                    return true;
                case "notifications":
                    foreach (var pair in host.Notifications) output.WriteLine("[notification " + pair.Key.Split('#').Last() + "] " + pair.Value.Describe());
                    return true;
                case "notification":
                    TapNotification(host, argument);
                    return true;
                case "media":
                    MediaButton(host, argument);
                    return true;
                case "widget":
                    PlaceWidget(host, output);
                    return true;
                case "push":
                    Push(host, argument);
                    return true;
                case "net":
                    switch (argument.ToLowerInvariant())
                    {
                        case "wifi": Network.Set(true, ConnectivityType.Wifi); break;
                        case "mobile": Network.Set(true, ConnectivityType.Mobile); break;
                        case "none": Network.Set(false, ConnectivityType.Wifi); break;
                        default: throw new InvalidOperationException("net wifi|mobile|none");
                    }
                    return true;
                case "location":
                    if (argument.Equals("none", StringComparison.OrdinalIgnoreCase))
                    {
                        AndroidHost.DeviceLocation = null;
                    }
                    else
                    {
                        var parts = argument.Split(',');
                        AndroidHost.DeviceLocation = Tuple.Create(double.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture), double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
                    }
                    return true;
                case "submit":
                    var space = argument.IndexOf(' ');
                    var form = commands.FindView(space < 0 ? argument : argument.Substring(0, space)) as WebView ?? throw new InvalidOperationException("not a web view");
                    var fields = (space < 0 ? string.Empty : argument.Substring(space + 1)).Split('&').Where(f => f.Length > 0)
                        .Select(f => f.Split(new[] { '=' }, 2)).ToDictionary(f => System.Uri.UnescapeDataString(f[0]), f => f.Length > 1 ? System.Uri.UnescapeDataString(f[1]) : string.Empty);
                    form.SubmitForm(fields);
                    return true;
                case "follow":
                    var words = argument.Split(new[] { ' ' }, 2);
                    var page = commands.FindView(words[0]) as WebView ?? throw new InvalidOperationException("not a web view");
                    page.FollowLink(words[1]);
                    return true;
                case "launched":
                    foreach (var launched in host.Launched) output.WriteLine("[launched] " + launched);
                    return true;
                case "background":
                    host.Background();
                    return true;
                case "foreground":
                    host.Foreground();
                    return true;
                case "up":
                    host.Up();
                    return true;
                case "requests":
                    foreach (var line in commands.TakeServiceRequests()) output.WriteLine(line);
                    return true;
            }
            return false;
        }

        private static void TapNotification(AndroidHost host, string argument)
        {
            var words = argument.Split(new[] { ' ' }, 2);
            var entry = host.Notifications.FirstOrDefault(p => p.Key.Split('#').Last() == words[0]);
            if (entry.Value == null) throw new InvalidOperationException("no notification " + words[0]);
            if (words.Length > 1)
            {
                PendingIntent action;
                if (!entry.Value.ActionIntents.TryGetValue(words[1], out action)) throw new InvalidOperationException("notification " + words[0] + " has no action " + words[1]);
                action.Send();
                return;
            }
            if (entry.Value.ContentIntent == null) throw new InvalidOperationException("notification " + words[0] + " opens nothing");
            entry.Value.ContentIntent.Send();
        }

        private static void MediaButton(AndroidHost host, string key)
        {
            Keycode code;
            switch (key.ToLowerInvariant())
            {
                case "playpause": code = Keycode.MediaPlayPause; break;
                case "play": code = Keycode.MediaPlay; break;
                case "pause": code = Keycode.MediaPause; break;
                case "next": code = Keycode.MediaNext; break;
                case "previous": code = Keycode.MediaPrevious; break;
                case "stop": code = Keycode.MediaStop; break;
                default: throw new InvalidOperationException("media playpause|play|pause|next|previous|stop");
            }
            foreach (var action in new[] { KeyEventActions.Down, KeyEventActions.Up })
            {
                var intent = new Intent(Intent.ActionMediaButton);
                intent.PutExtra(Intent.ExtraKeyEvent, new KeyEvent(action, code));
                host.SendBroadcast(host.Application, intent);
            }
        }

        private static void PlaceWidget(AndroidHost host, TextWriter output)
        {
            var provider = Manifest.ComponentTypes.FirstOrDefault(t => typeof(AppWidgetProvider).IsAssignableFrom(t)) ?? throw new InvalidOperationException("the app has no widget");
            var name = Manifest.JavaNameOf(provider);
            int id = AppWidgetManager.GetInstance(host.Application).Place(name);
            var intent = new Intent(AppWidgetManager.ActionAppwidgetUpdate);
            intent.SetComponent(new ComponentName(host.Application, name));
            intent.PutExtra(AppWidgetManager.ExtraAppwidgetIds, new[] { id });
            host.SendBroadcast(host.Application, intent);
            output.WriteLine("[widget " + id + " placed]");
        }

        // The system search box: a suggestions query to the provider that declares "search_suggest_query" (the
        // app's searchable authority), the typed text as the selection argument, as Android's SearchManager asks it.
        private static void Suggest(AndroidHost host, string text, TextWriter output)
        {
            var authority = Manifest.ComponentTypes
                .Select(t => t.GetCustomAttributes(typeof(ContentProviderAttribute), false).OfType<ContentProviderAttribute>().FirstOrDefault())
                .Where(a => a != null && a.Authorities != null)
                .SelectMany(a => a.Authorities)
                .FirstOrDefault() ?? throw new InvalidOperationException("the app offers no search suggestions");
            var uri = global::Android.Net.Uri.Parse("content://" + authority + "/" + SearchManager.SuggestUriPathQuery + "/" + System.Uri.EscapeDataString(text));
            // Providers answer on a binder thread, not on the app's main thread.
            var query = System.Threading.Tasks.Task.Run(() => host.Application.ContentResolver.Query(uri, null, null, new[] { text }, null));
            if (!query.Wait(TimeSpan.FromSeconds(20))) throw new TimeoutException("the suggestions provider did not answer");
            var cursor = query.Result;
            {
                if (cursor == null || !cursor.MoveToFirst())
                {
                    output.WriteLine("(no suggestions)");
                    return;
                }

                int label = cursor.GetColumnIndex(SearchManager.SuggestColumnText1);
                int data = cursor.GetColumnIndex(SearchManager.SuggestColumnIntentData);
                int row = 0;
                do
                {
                    output.WriteLine("[" + row++ + "] " + cursor.GetString(label) + (data < 0 ? string.Empty : " -> " + cursor.GetString(data)));
                }
                while (cursor.MoveToNext());
            }
        }

        private static void Push(AndroidHost host, string argument)
        {
            var intent = new Intent("com.google.android.c2dm.intent.RECEIVE");
            foreach (var pair in argument.Split(';').Where(p => p.Length > 0))
            {
                var kv = pair.Split(new[] { '=' }, 2);
                intent.PutExtra(kv[0].Trim(), kv.Length > 1 ? kv[1].Trim() : string.Empty);
            }
            if (Manifest.Resolve<ServiceAttribute>(intent) == null) throw new InvalidOperationException("the app receives no push messages");
            host.StartService(host.Application, intent);
        }
    }
}
