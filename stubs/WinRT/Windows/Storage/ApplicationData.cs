// Stand-in for Windows.Storage.ApplicationData (Windows Runtime): the app's data folders and settings,
// kept on disk under the folder named by the WINRT_DATA_DIR environment variable (default: the user's
// local application data folder, or the temp folder, then "WinRT/<program name>").
using System;
using System.IO;
using System.Reflection;

namespace Windows.Storage
{
    public sealed class ApplicationData
    {
        /// <summary>Environment variable naming the folder that holds the app's data.</summary>
        public const string DataFolderVariable = "WINRT_DATA_DIR";

        private static readonly object CurrentLock = new object();
        private static ApplicationData current;

        private readonly Lazy<ApplicationDataContainer> localSettings;
        private readonly Lazy<ApplicationDataContainer> roamingSettings;

        private ApplicationData(string root)
        {
            this.RootPath = root;
            this.LocalFolder = StorageFolder.Ensure(Path.Combine(root, "LocalState"));
            this.RoamingFolder = StorageFolder.Ensure(Path.Combine(root, "RoamingState"));
            this.TemporaryFolder = StorageFolder.Ensure(Path.Combine(root, "TempState"));
            this.localSettings = new Lazy<ApplicationDataContainer>(() => new SettingsFile(Path.Combine(root, "Settings", "local.json"), ApplicationDataLocality.Local).Root);
            this.roamingSettings = new Lazy<ApplicationDataContainer>(() => new SettingsFile(Path.Combine(root, "Settings", "roaming.json"), ApplicationDataLocality.Roaming).Root);
        }

        public static ApplicationData Current
        {
            get
            {
                lock (CurrentLock)
                {
                    if (current == null)
                    {
                        current = new ApplicationData(FindRoot());
                    }

                    return current;
                }
            }
        }

        /// <summary>The folder on this machine that holds the app's data.</summary>
        internal string RootPath { get; private set; }

        public StorageFolder LocalFolder { get; private set; }

        public StorageFolder RoamingFolder { get; private set; }

        public StorageFolder TemporaryFolder { get; private set; }

        public ApplicationDataContainer LocalSettings
        {
            get { return this.localSettings.Value; }
        }

        public ApplicationDataContainer RoamingSettings
        {
            get { return this.roamingSettings.Value; }
        }

        public ulong RoamingStorageQuota
        {
            get { return 100; }
        }

        private static string FindRoot()
        {
            string root = Environment.GetEnvironmentVariable(DataFolderVariable);
            if (string.IsNullOrEmpty(root))
            {
                string home = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                if (string.IsNullOrEmpty(home))
                {
                    home = Path.GetTempPath();
                }

                var entry = Assembly.GetEntryAssembly();
                string app = entry != null ? entry.GetName().Name : "App";
                root = Path.Combine(home, "WinRT", app);
            }

            root = Path.GetFullPath(root);
            Directory.CreateDirectory(root);
            return root;
        }
    }
}
