/*
 * Sends one snapshot value to the analytics engine when the snapshot says it should be collected.
 * The ShouldCollect check runs on the caller's thread. The value is then calculated and processed
 * on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarvaTo.Features.Analytics.Collectors.DataSnapshots;
using Nokia.Music.Types;

namespace GarvaTo.Features.Analytics.Collectors
{
    /// <summary>
    /// Provides a mechanism to collect user history data for a specific type.
    /// </summary>
    public sealed class SnapshotDataAnalyticsCollector : IDataSnapshotCollector
    {
        private readonly IAnalyticsEngine _analyticsEngine;
        private readonly IDataSnapshot _snapshot;

        public SnapshotDataAnalyticsCollector(IAnalyticsEngine analyticsEngine, IDataSnapshot snapshot)
        {
            _analyticsEngine = analyticsEngine;
            _snapshot = snapshot;
        }

        /// <summary>
        /// Collects the user history data for the snapshot.
        /// </summary>
        public void Collect()
        {
            // When collection is not wanted, no task is started and nothing is sent.
            if (!_snapshot.ShouldCollect)
            {
                return;
            }

            // Not awaited, so Collect returns before the value is calculated. A failure inside the
            // task does not reach the caller.
            Task.Run(async () =>
            {
                // The event holds a single entry, keyed by the snapshot's key, with the value it
                // calculates.
                UserEvent userEvent = new UserEvent
               {
                   Action = UserEventAction.Snapshot,
                   SnapshotValues = new Dictionary<string, string>
                   {
                       {_snapshot.Key, await _snapshot.CalculateValueAsync()}
                   }
               };

                _analyticsEngine.Process(userEvent);
            });
        }
    }
}
