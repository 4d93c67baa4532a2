using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;

namespace Nokia.InAppAnalytics.Internal.Settings.Migration.Framework
{
    /// <summary>
    /// Base of the migration steps. A step is chosen by the versions named in its
    /// MigrationVersionAttribute; the step marked MigrationDefaultHandlerAttribute is used when no
    /// step names the version. MigrationManager assigns the versions and the settings, then runs
    /// MigrateSettings and reads UpgradeMessage.
    /// </summary>
    internal abstract class MigrationOperation
    {
        public Version FromVersion { get; private set; }

        public Version ToVersion { get; private set; }

        public IsolatedStorageSettings Settings { get; set; }

        /// <summary>
        /// Text of the upgrade event the next session reports; null when the step prepared none.
        /// </summary>
        public string UpgradeMessage { get; private set; }

        public abstract void MigrateSettings();

        public void AssignVersions(Version fromVersion, Version toVersion)
        {
            FromVersion = fromVersion;
            ToVersion = toVersion;
        }

        public static MigrationOperation FindHandler(Version version)
        {
            Type[] operations = typeof(MigrationOperation).GetTypeInfo().Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(MigrationOperation).IsAssignableFrom(t)).ToArray();

            Type handler = operations.FirstOrDefault(t => version != null &&
                t.GetCustomAttributes(typeof(MigrationVersionAttribute), true).Cast<MigrationVersionAttribute>()
                    .Any(a => a.IsSupportedVersion(version)))
                ?? operations.FirstOrDefault(t => t.IsDefined(typeof(MigrationDefaultHandlerAttribute), true));

            return handler == null ? null : (MigrationOperation)Activator.CreateInstance(handler);
        }

        protected void PrepareUpgradeMessage(string message)
        {
            UpgradeMessage = message;
        }

        protected void PrepareUpgradeMessageUsingVersions()
        {
            PrepareUpgradeMessage(string.Format("{0}_TO_{1}", VersionText(FromVersion), VersionText(ToVersion)));
        }

        private static string VersionText(Version version)
        {
            return version == null ? "UNKNOWN" : version.ToString().Replace('.', '_');
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
