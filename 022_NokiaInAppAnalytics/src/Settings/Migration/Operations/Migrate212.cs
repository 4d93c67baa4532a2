namespace Nokia.InAppAnalytics.Settings.Migration.Operations
{
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using Nokia.InAppAnalytics.Settings.Migration.Framework;

    /// <summary>
    /// This operation migrates from an unknown/not exact previous version of Analytics to a specific later version.
    /// Migrations will most likely not be straight forward, but it is possible to migrate from one version to another,
    /// but not all versions are supported - there is a supported list of versions
    /// The supported list of versions is not determined by this class
    /// </summary>
    [MigrationVersion(
        "2.1.2")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "This is a significant component and it is expected to need more inheritance as it evolves")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This is a significant component and it is expected to need more coupling as it evolves")]
    internal class Migrate212 : MigrationOperation
    {
        #region Public methods

        /// <summary>
        /// Perform any checks to update/move/modify data, configuration...
        /// </summary>
        public override void MigrateSettings()
        {
            // The 2.1.2 step named in the MigrationVersion attribute only builds the upgrade
            // message from the old and new versions, between the two log lines. It deletes no data
            // files and no settings.
            Common.LogMessage(MethodInfo.GetCurrentMethod().Name + " +", true);

            // How do we name each upgrade message?
            // 1st: Analytics, known upgrade, information about version, old one and new one, additional information (if releavant)
            PrepareUpgradeMessageUsingVersions();

            Common.LogMessage(MethodInfo.GetCurrentMethod().Name + " -", true);
        }

        #endregion Public methods
    }
}
