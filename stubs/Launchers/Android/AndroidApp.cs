// The app as the launcher starts it (also used by tests): music-service stand-in, host paths and resources, the
// manifest, the background process, then the launch intent.
using System;
using System.IO;
using System.Reflection;
using Android.Content;
using StandIn.Android;

namespace StandIn.AndroidLauncher
{
    public sealed class AndroidApp : IDisposable
    {
        private MusicService.MusicServiceHost _musicService;
        private bool _setBaseUrl;
        private bool _setClientToken;
        private bool _setTokenKey;

        private AndroidApp()
        {
        }

        public AndroidHost Host { get; private set; }

        public AndroidCommands Commands { get; private set; }

        /// <summary>The music-service stand-in started here (null when MUSIC_API_BASE_URL named another).</summary>
        public MusicService.MusicServiceHost MusicService
        {
            get { return _musicService; }
        }

        public static AndroidApp Start(TextWriter log, string dataPath = null, string openUri = null)
        {
            var app = new AndroidApp();
            app.Prepare(log, dataPath);
            if (openUri != null)
            {
                app.Host.Open(openUri);
            }
            else
            {
                app.Host.Launch();
            }

            app.Commands.Settle();
            return app;
        }

        private void Prepare(TextWriter log, string dataPath)
        {
            UiQueue.BecomeUiThread();
            var directory = AppContext.BaseDirectory;

            // The phone's locale: English (United Kingdom), unless LANG names another.
            var culture = LocaleFromEnvironment() ?? "en-GB";
            try
            {
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo(culture);
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
                System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
                System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
            }
            catch (System.Globalization.CultureNotFoundException)
            {
            }

            // The music client reads its endpoint from these settings (every process of the app).
            var data = dataPath ?? Path.Combine(Path.GetTempPath(), "garvato-droid", "data");
            if (string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable("MUSIC_API_BASE_URL")))
            {
                // The stand-in seals its tokens with a key kept beside the app's data, so the tokens the app keeps
                // stay valid in a later run on the same data folder (until they expire).
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(global::MusicService.UserStore.TokenKeySetting)))
                {
                    Environment.SetEnvironmentVariable(global::MusicService.UserStore.TokenKeySetting, global::MusicService.UserStore.KeptTokenKey(data));
                    _setTokenKey = true;
                }

                _musicService = new MusicService.MusicServiceHost();
                _musicService.Start();
                Environment.SetEnvironmentVariable("MUSIC_API_BASE_URL", _musicService.BaseAddress);
                _setBaseUrl = true;
            }

            if (string.IsNullOrWhiteSpace(Environment.GetEnvironmentVariable("MUSIC_API_CLIENT_TOKEN")))
            {
                Environment.SetEnvironmentVariable("MUSIC_API_CLIENT_TOKEN", "local");
                _setClientToken = true;
            }

            AndroidHost.DataPath = data;
            AndroidHost.ExternalStoragePath = Path.Combine(Path.GetDirectoryName(AndroidHost.DataPath.TrimEnd(Path.DirectorySeparatorChar)), "sdcard");
            var appAssembly = typeof(GarvaTo.Droid.Setup).Assembly;
            AndroidHost.ApplicationResourceType = typeof(GarvaTo.Droid.Resource);
            var resources = Path.Combine(directory, "GarvaTo.Droid", "Resources");
            AndroidHost.Resources = new ResourceTable(typeof(GarvaTo.Droid.Resource), resources);
            global::Android.Content.Res.AssetManager.AssetDirectory = Path.Combine(directory, "GarvaTo.Droid", "Assets");
            Manifest.Load(Path.Combine(directory, "GarvaTo.Droid", "AndroidManifest.xml"), appAssembly);

            var processes = new ProcessContexts(directory);
            Host = new AndroidHost();
            Host.TypeInProcess = processes.TypeInProcess;
            Commands = new AndroidCommands(Host);
            if (_musicService != null)
            {
                _musicService.RequestAnswered += Commands.AddServiceRequest;
            }
            Host.Log = new LineWriter(line => log?.WriteLine(line));
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        private static string LocaleFromEnvironment()
        {
            var lang = Environment.GetEnvironmentVariable("LANG");
            if (string.IsNullOrEmpty(lang) || lang == "C" || lang.StartsWith("C.", StringComparison.Ordinal) || lang == "POSIX") return null;
            var name = lang.Split('.')[0].Replace('_', '-');
            return name.Length >= 2 ? name : null;
        }

        public void Dispose()
        {
            if (Host != null && Host.IsRunning)
            {
                Host.Kill();
            }

            _musicService?.Dispose();

            // A later start in this process (tests) gets a stand-in of its own.
            if (_setBaseUrl) Environment.SetEnvironmentVariable("MUSIC_API_BASE_URL", null);
            if (_setClientToken) Environment.SetEnvironmentVariable("MUSIC_API_CLIENT_TOKEN", null);
            if (_setTokenKey) Environment.SetEnvironmentVariable(global::MusicService.UserStore.TokenKeySetting, null);
        }

        private sealed class LineWriter : TextWriter
        {
            private readonly Action<string> _line;
            private readonly System.Text.StringBuilder _buffer = new System.Text.StringBuilder();

            public LineWriter(Action<string> line)
            {
                _line = line;
            }

            public override System.Text.Encoding Encoding
            {
                get { return System.Text.Encoding.UTF8; }
            }

            public override void Write(char value)
            {
                if (value == '\n')
                {
                    _line(_buffer.ToString().TrimEnd('\r'));
                    _buffer.Clear();
                }
                else
                {
                    _buffer.Append(value);
                }
            }
        }
    }
}
