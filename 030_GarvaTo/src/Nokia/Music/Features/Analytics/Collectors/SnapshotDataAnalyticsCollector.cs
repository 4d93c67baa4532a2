/*
 * Sends one data-snapshot user event whose values hold a single key and its computed value, when
 * the snapshot says it should be collected. Collect returns at once; the value is computed and the
 * event processed later on the thread pool, and the caller does not wait for either.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Features.Analytics.Collectors.DataSnapshots;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics.Collectors
{
    public sealed class SnapshotDataAnalyticsCollector : IDataSnapshotCollector
    {
        private readonly IAnalyticsEngine _analyticsEngine;
        private readonly IDataSnapshot _snapshot;

        public SnapshotDataAnalyticsCollector(IAnalyticsEngine analyticsEngine, IDataSnapshot snapshot)
        {
            this._analyticsEngine = analyticsEngine;
            this._snapshot = snapshot;
        }

        public void Collect()
        {
            if (!this._snapshot.ShouldCollect)
            {
                return;
            }

            Task.Run(async () => 
            {
                var userEvent = new UserEvent { Action = UserEventAction.DataSessionSnapshot };

                var snapshotAttributes = new Dictionary<string, string>();

                // The key and value come from the same snapshot, so each event carries exactly one
                // entry.
                snapshotAttributes.Add(this._snapshot.Key, await this._snapshot.CalculateValueAsync());

                userEvent.SnapshotValues = snapshotAttributes;

                this._analyticsEngine.Process(userEvent);
            });
        }
    }
}
