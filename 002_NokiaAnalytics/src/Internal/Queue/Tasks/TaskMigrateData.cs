using Nokia.Analytics.Internal.Data.Client;
using Nokia.Analytics.Internal.Queue.Framework;
using Nokia.Analytics.Internal.Settings.Migration;

namespace Nokia.Analytics.Internal.Queue.Tasks
{
  /// <summary>
  /// This task moves the data of an earlier library version on the device to the current format
  /// (or cleans it out when the version is unknown). It is queued first, for the first client
  /// registered in the process, so it runs before that client initializes.
  /// </summary>
  internal class TaskMigrateData : TaskAnalyticsSynchronous
  {
    public TaskMigrateData(AnalyticsHandle analytics)
      : base(analytics, TaskType.DataMigration)
    {
    }

    protected override void PerformTask()
    {
      ClientData clientData = this.Analytics.Data.ClientSpecificData;

      lock (clientData.Lock)
      {
        new MigrationManager().MigrateDataIfNeeded(clientData);
      }
    }
  }
}
