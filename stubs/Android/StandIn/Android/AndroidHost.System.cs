// Stand-in support: system services by name (Context.GetSystemService), popup/context menus on screen, content providers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;

namespace StandIn.Android
{
    public sealed partial class AndroidHost
    {
        private static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>();

        /// <summary>Services a stand-in library registers (e.g. the download manager) by their Context name.</summary>
        public static void RegisterSystemService(string name, Java.Lang.Object service)
        {
            lock (SystemServices)
            {
                SystemServices[name] = service;
            }
        }

        public static Java.Lang.Object GetSystemService(Context context, string name)
        {
            if (name == Context.LayoutInflaterService) return new global::Android.Views.LayoutInflater(context);
            lock (SystemServices)
            {
                if (SystemServices.TryGetValue(name, out var known)) return known;
                Java.Lang.Object service = null;
                switch (name)
                {
                    case Context.NotificationService: service = new global::Android.App.NotificationManager(); break;
                    case Context.ConnectivityService: service = new global::Android.Net.ConnectivityManager(); break;
                    case Context.PowerService: service = new global::Android.OS.PowerManager(); break;
                    case Context.WindowService: service = new WindowManager(); break;
                    case Context.ActivityService: service = new global::Android.App.ActivityManager(); break;
                    case Context.InputMethodService: service = new global::Android.Views.InputMethods.InputMethodManager(); break;
                    default:
                        service = CreateRegistered(name);
                        break;
                }
                if (service != null) SystemServices[name] = service;
                return service;
            }
        }

        /// <summary>System-service classes of this stand-in marked with [StandIn.Android.SystemService("name")].</summary>
        private static Java.Lang.Object CreateRegistered(string name)
        {
            foreach (var type in typeof(AndroidHost).Assembly.GetTypes())
            {
                var attribute = type.GetCustomAttribute<SystemServiceAttribute>();
                if (attribute != null && attribute.Name == name) return (Java.Lang.Object)Activator.CreateInstance(type, true);
            }
            return null;
        }

        // ------------------------------------------------------------ menus on screen

        private readonly List<Menu> _openMenus = new List<Menu>();

        public IReadOnlyList<Menu> OpenMenus
        {
            get { return _openMenus.ToList(); }
        }

        internal void ShowMenu(Menu menu)
        {
            if (!_openMenus.Contains(menu)) _openMenus.Add(menu);
        }

        internal void CloseMenu(Menu menu)
        {
            _openMenus.Remove(menu);
        }

        // ------------------------------------------------------------ content providers

        private readonly Dictionary<string, global::Android.Content.ContentProvider> _providers = new Dictionary<string, global::Android.Content.ContentProvider>();

        public global::Android.Content.ContentProvider FindProvider(global::Android.Net.Uri uri)
        {
            var authority = uri?.Authority;
            if (authority == null) return null;
            if (_providers.TryGetValue(authority, out var provider)) return provider;
            var type = Manifest.ComponentTypes.FirstOrDefault(t => t.GetCustomAttribute<ContentProviderAttribute>(false)?.Authorities?.Contains(authority) == true);
            if (type == null) return null;
            provider = (global::Android.Content.ContentProvider)Activator.CreateInstance(MapToProcess(type), true);
            provider.Attach(Application);
            provider.OnCreate();
            _providers[authority] = provider;
            return provider;
        }
    }
}
