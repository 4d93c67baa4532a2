using System;
using System.Linq;
using System.Reflection;

using Nokia.Analytics.Internal.Platform;

namespace Nokia.Analytics.Internal.Settings.Migration.Framework
{
    /// <summary>
    /// One step that moves the library's settings and data from an earlier version to the
    /// current one. MigrationManager finds the step for the version it found on the device (the
    /// default handler, marked [MigrationDefaultHandler], when no other step applies), gives it the
    /// versions and the application settings, and runs it.
    /// </summary>
    internal abstract class MigrationOperation
    {
        public Version FromVersion { get; private set; }

        public Version ToVersion { get; private set; }

        public PlatformSettings Settings { get; set; }

        /// <summary>
        /// The library version the data came from, reported in the upgrade metric; null when it
        /// is unknown (data cleaned out rather than moved), so no upgrade is reported.
        /// </summary>
        public string PreviousVersion
        {
            get { return FromVersion == null ? null : FromVersion.ToString(); }
        }

        public abstract void MigrateSettings();

        public void AssignVersions(Version fromVersion, Version toVersion)
        {
            FromVersion = fromVersion;
            ToVersion = toVersion;
        }

        public static MigrationOperation FindHandler(Version version)
        {
            Type handler = typeof(MigrationOperation).GetTypeInfo().Assembly.GetTypes()
                .FirstOrDefault(t => !t.IsAbstract && typeof(MigrationOperation).IsAssignableFrom(t) &&
                                     t.IsDefined(typeof(MigrationDefaultHandlerAttribute), true));

            return handler == null ? null : (MigrationOperation)Activator.CreateInstance(handler);
        }
    }
}
