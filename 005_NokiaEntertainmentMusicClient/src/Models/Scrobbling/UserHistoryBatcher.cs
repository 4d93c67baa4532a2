using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Music;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Scrobbling
{
    /// <summary>
    /// Queues user history events and sends them to the service (AddUserHistoryAsync) in batches
    /// of up to 50: when asked to send now or when 10 are waiting. The queue is saved after each
    /// change (UserHistoryQueue.json) and loaded on first use, so events not yet sent survive a
    /// restart; a failed send keeps them for the next one.
    /// </summary>
    internal sealed class UserHistoryBatcher : IUserHistoryBatcher
    {
        internal const string QueueFileName = "UserHistoryQueue.json";
        private const int SendThreshold = 10;
        private const int MaxBatchSize = 50;
        private const int MaxQueuedEvents = 1000;

        private readonly IMusicClient _musicClient;
        private readonly ISerialiser _serialiser;
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        private List<UserEvent> _queue;

        public UserHistoryBatcher(IMusicClient musicClient, ISerialiser serialiser)
        {
            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }

            _musicClient = musicClient;
            _serialiser = serialiser;
        }

        public async void AddUserHistory(string userId, UserEvent userEvent, bool sendNow)
        {
            if (userEvent == null)
            {
                return;
            }

            bool send;
            await _lock.WaitAsync();
            try
            {
                await LoadQueueAsync();
                _queue.Add(userEvent);
                if (_queue.Count > MaxQueuedEvents)
                {
                    _queue.RemoveRange(0, _queue.Count - MaxQueuedEvents);
                }

                await SaveQueueAsync();
                send = sendNow || _queue.Count >= SendThreshold;
            }
            finally
            {
                _lock.Release();
            }

            if (send)
            {
                await FlushAsync(userId);
            }
        }

        public async Task FlushAsync(string userId)
        {
            await _lock.WaitAsync();
            try
            {
                await LoadQueueAsync();
                while (_queue.Count > 0)
                {
                    var batch = _queue.Take(MaxBatchSize).ToList();
                    var response = await _musicClient.AddUserHistoryAsync(batch);
                    if (response == null || !response.Succeeded)
                    {
                        Logger.Warning(this, "User history not sent ({0} waiting): {1}", _queue.Count, response != null ? response.StatusCode.ToString() : "no response");
                        break;
                    }

                    _queue.RemoveRange(0, batch.Count);
                    await SaveQueueAsync();
                }
            }
            catch (Exception e)
            {
                Logger.Warning(this, "User history not sent: {0}", e.Message);
            }
            finally
            {
                _lock.Release();
            }
        }

        private async Task LoadQueueAsync()
        {
            if (_queue != null)
            {
                return;
            }

            _queue = new List<UserEvent>();
            if (_serialiser == null)
            {
                return;
            }

            try
            {
                var saved = await _serialiser.LoadAsync<string>(QueueFileName);
                if (!string.IsNullOrEmpty(saved))
                {
                    _queue.AddRange(JsonConvert.DeserializeObject<List<UserEvent>>(saved) ?? new List<UserEvent>());
                }
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Saved user history not read: {0}", e.Message);
            }
        }

        private async Task SaveQueueAsync()
        {
            if (_serialiser == null)
            {
                return;
            }

            try
            {
                await _serialiser.SaveAsync(QueueFileName, JsonConvert.SerializeObject(_queue));
            }
            catch (Exception e)
            {
                Logger.Warning(this, "User history queue not saved: {0}", e.Message);
            }
        }
    }
}
