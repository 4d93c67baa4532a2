// Stand-in support: the Android system's part — the app's processes, activity stack and life cycles, started and bound
// services, broadcasts, system services, dialogs, toasts and notifications, and intents no app component handles
// (recorded as launched, e.g. a browser). One UI queue (UiQueue) runs all main-thread work.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace StandIn.Android
{
    public sealed partial class AndroidHost
    {
        private static AndroidHost _current;
        private readonly List<Activity> _activities = new List<Activity>();
        private readonly Dictionary<string, ServiceRecord> _services = new Dictionary<string, ServiceRecord>();
        private readonly List<ReceiverRecord> _receivers = new List<ReceiverRecord>();
        private readonly List<string> _launched = new List<string>();
        private readonly List<string> _messages = new List<string>();
        private int _startId;

        public AndroidHost()
        {
            _current = this;
        }

        public static AndroidHost Current
        {
            get { return _current ?? (_current = new AndroidHost()); }
        }

        // ---------------------------------------------------------------- configuration

        public static string PackageName
        {
            get { return Manifest.PackageName; }
        }

        /// <summary>The app's private data folder (files, databases, shared_prefs, cache).</summary>
        public static string DataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "standin-android", "data");

        public static string ExternalStoragePath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "standin-android", "sdcard");

        /// <summary>The app's generated Resource class (ids of layouts, views, strings...).</summary>
        public static Type ApplicationResourceType { get; set; }

        /// <summary>The device's position (latitude, longitude) the location service reports; null: no fix.</summary>
        public static Tuple<double, double> DeviceLocation { get; set; }

        public static ResourceTable Resources { get; set; }

        /// <summary>Maps a component class of the main process to the same class in the named process (launcher-supplied).</summary>
        public Func<string, Type, Type> TypeInProcess { get; set; }

        /// <summary>Written to as things happen that the user would see outside the app's views (toasts, notifications, launched apps).</summary>
        public TextWriter Log { get; set; }

        public Application Application { get; private set; }

        public bool IsRunning { get; private set; }

        public static bool IsUiThread
        {
            get { return UiQueue.IsUiThread; }
        }

        public static void Post(Action action, TimeSpan delay, object owner = null, object token = null)
        {
            UiQueue.Post(action, delay, owner, token);
        }

        public static void RemovePosted(object owner, object token)
        {
            UiQueue.Remove(owner, token);
        }

        public static void RunOnUiThread(Action action)
        {
            if (IsUiThread) action();
            else UiQueue.Post(action, TimeSpan.Zero);
        }

        public static event Action<Exception> UnhandledException;

        public static void RunGuarded(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                var inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                global::Android.Runtime.AndroidEnvironment.RaiseUnhandled(inner);
                var handler = UnhandledException;
                if (handler != null) handler(inner);
                else Console.Error.WriteLine("[unhandled] " + inner);
            }
        }

        public void Write(string line)
        {
            lock (_messages)
            {
                _messages.Add(line);
            }
            var log = Log;
            if (log != null)
            {
                lock (log)
                {
                    log.WriteLine(line);
                }
            }
        }

        public IReadOnlyList<string> Messages
        {
            get
            {
                lock (_messages)
                {
                    return _messages.ToList();
                }
            }
        }

        public IReadOnlyList<string> Launched
        {
            get
            {
                lock (_launched)
                {
                    return _launched.ToList();
                }
            }
        }

        public void RecordLaunch(string what)
        {
            lock (_launched)
            {
                _launched.Add(what);
            }
            Write("[launched] " + what);
        }

        // ---------------------------------------------------------------- start and end

        /// <summary>Creates the application object and sends the launcher intent (or the given one) to its activity.</summary>
        public void Launch(Intent intent = null)
        {
            Directory.CreateDirectory(DataPath);
            Directory.CreateDirectory(ExternalStoragePath);
            IsRunning = true;
            if (Application == null)
            {
                var appType = Manifest.ComponentTypes.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t)) ?? typeof(Application);
                Application = (Application)Activator.CreateInstance(appType, true);
                Application.AttachBase(new ContextImpl(Application));
                Application.SetCurrent(Application);
                RunGuarded(Application.OnCreate);
            }
            if (intent == null)
            {
                var main = Manifest.MainLauncher ?? throw new InvalidOperationException("the manifest has no MainLauncher activity");
                intent = new Intent(Intent.ActionMain);
                intent.AddCategory(Intent.CategoryLauncher);
                intent.SetComponent(new ComponentName(PackageName, Manifest.JavaNameOf(main)));
                intent.AddFlags(ActivityFlags.NewTask);
            }
            StartActivity(Application, intent, null, -1);
        }

        /// <summary>The user opens a link (or another app sends an intent): the activity whose filter matches gets it.</summary>
        public void Open(string uri)
        {
            var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri));
            intent.AddCategory(Intent.CategoryBrowsable);
            intent.AddFlags(ActivityFlags.NewTask);
            if (Manifest.Resolve<ActivityAttribute>(intent) == null) throw new InvalidOperationException("no activity of the app handles " + uri);
            if (Application == null) Launch(intent);
            else StartActivity(Application, intent, null, -1);
        }

        public void Kill()
        {
            foreach (var activity in _activities.ToList()) DestroyActivity(activity);
            foreach (var record in _services.Values.ToList()) DestroyService(record);
            IsRunning = false;
        }

        internal static Type MapToProcess(Type component)
        {
            var current = Current;
            var process = Manifest.ProcessOf(component);
            if (current.TypeInProcess == null || process == Manifest.PackageName) return component;
            return current.TypeInProcess(process, component) ?? component;
        }
    }
}
