using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Settings;
using Nokia.Music.Types;
using Nokia.Utilities.Logging;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    /// <summary>
    /// The user history batcher over the music API's analytics batcher: events are kept in its
    /// saved queue and sent when the queue is full or a send is asked for. Work runs in the
    /// background; failures are logged and the events stay queued.
    /// </summary>
    public sealed class UserHistoryBatcher : IUserHistoryBatcher
    {
        private readonly IAnalyticsBatcher _batcher;

        public UserHistoryBatcher(IMusicClient musicClient, ISerialiser serialiser)
        {
            _batcher = new AnalyticsBatcher(musicClient, serialiser, new NetworkStatus());
        }

        public void AddUserHistory(string userId, UserEvent userEvent, bool send)
        {
            if (userEvent == null)
            {
                return;
            }

            Run(userId, async () =>
            {
                await _batcher.AddAsync(userEvent).ConfigureAwait(false);
                if (send)
                {
                    await _batcher.FlushAsync().ConfigureAwait(false);
                }
            });
        }

        public void AddUserHistories(string userId, IEnumerable<UserEvent> userEvents, bool send)
        {
            var events = userEvents == null ? new List<UserEvent>() : userEvents.Where(e => e != null).ToList();
            Run(userId, async () =>
            {
                if (events.Count > 0)
                {
                    await _batcher.AddAsync(events).ConfigureAwait(false);
                }

                if (send)
                {
                    await _batcher.FlushAsync().ConfigureAwait(false);
                }
            });
        }

        public void SendUserHistories(string userId)
        {
            Run(userId, () => _batcher.FlushAsync());
        }

        private void Run(string userId, Func<Task> work)
        {
            Task.Run(async () =>
            {
                try
                {
                    await work().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Logger.Warning(this, "User history for {0} not sent: {1}", userId, ex.Message);
                }
            });
        }

        private sealed class NetworkStatus : INetworkStatus
        {
            private readonly CommonDeviceNetworkInformation _network = new CommonDeviceNetworkInformation();

            public bool IsNetworkAvailable
            {
                get { return _network.IsNetworkAvailable; }
            }
        }
    }
}
