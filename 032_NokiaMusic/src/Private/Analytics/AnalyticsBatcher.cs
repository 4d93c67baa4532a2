/*
 * Keeps a queue of analytics user events, mirrors it to a local cache file, and sends it to the
 * music client in batches. Each public method first takes a one-slot semaphore and loads the
 * cached queue on first use. It then either queues or sends, based on network availability and
 * event priority. A send drains the whole queue into size-limited batches, together with any
 * background events and an optional extra event, and posts the batches at the same time. Failed
 * batches other than bad requests go back into the queue. Every change to the queue is written
 * back to the cache file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Internal;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Settings;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Analytics
{
   public sealed class AnalyticsBatcher : IAnalyticsBatcher
   {
      /// <summary>
      /// The optional limits are stored before the null checks. A missing background batcher is
      /// replaced by an inner batcher that returns an empty list, so later code never checks it for
      /// null.
      /// </summary>
      public AnalyticsBatcher(IMusicClient musicClient, ISerialiser serializer, INetworkStatus networkStatus,
         IBackgroundEventsBatcher backgroundEventsBatcher = null, int secondaryCacheLimit = 10, int maxBatchSize = 100, int maxNumberSavedEvents = 1500)
      {
         this.BatcherQueue = new List<UserEvent>();
         this.CacheLimit = secondaryCacheLimit;
         this._maxBatchSize = maxBatchSize;
         this._maxNumberEvents = maxNumberSavedEvents;
         this._backgroundEventsBatcher = backgroundEventsBatcher ?? new NullBackgroundEventsBatcher();

         if (musicClient == null)
         {
            throw new ArgumentNullException("musicClient");
         }
         this._musicClient = musicClient;

         if (serializer == null)
         {
            throw new ArgumentNullException("serializer");
         }
         this._serializer = serializer;

         if (networkStatus == null)
         {
            throw new ArgumentNullException("networkStatus");
         }
         this._networkStatus = networkStatus;
      }

      public int CacheLimit { get; private set; }

      /// <summary>
      /// Primary events sit at the front and secondary events at the back. The list is shared
      /// state, changed only while the semaphore is held, and it is saved to the cache file after
      /// changes.
      /// </summary>
      internal List<UserEvent> BatcherQueue { get; private set; }

      const string FgCacheFileName = "FgAnalyticsCache.dat";

      private readonly IMusicClient _musicClient;
      private readonly ISerialiser _serializer;
      /// <summary>
      /// A count of one lets only one public call at a time touch the queue and the cache file. The
      /// private methods assume the caller already holds it.
      /// </summary>
      private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
      private readonly INetworkStatus _networkStatus;
      private readonly int _maxBatchSize;
      private readonly int _maxNumberEvents;
      /// <summary>
      /// Set once the cache file has been read. Each public method checks it so the queue is loaded
      /// before any event is added.
      /// </summary>
      private bool _initialised;
      private IBackgroundEventsBatcher _backgroundEventsBatcher;

      /// <summary>
      /// When offline the event is queued. A primary event triggers a send of the whole queue with
      /// this event added. A secondary event may be held back, depending on queue size and content.
      /// </summary>
      public async Task AddAsync(UserEvent userEvent)
      {
         await this._semaphore.WaitAsync();
         try
         {
            if (!this._initialised)
            {
               await this.InitialiseAsync();
            }

            // If there is no network enqueue the event and slab it away for later.
            if (!this._networkStatus.IsNetworkAvailable)
            {
               await this.EnqueueAsync(userEvent);
            }
            else if (userEvent.Priority == EventPriority.Primary)
            {
               await this.SendQueueAsync(userEvent);
            }
            else
            {
               await this.ProcessSecondaryEvent(userEvent);
            }
         }
         finally
         {
            this._semaphore.Release();
         }
      }

      public async Task AddAsync(ICollection<UserEvent> userEvents)
      {
         await this._semaphore.WaitAsync();
         try
         {
            if (!this._initialised)
            {
               await this.InitialiseAsync();
            }

            // The events are always queued first. Secondary-only collections stay queued even past
            // CacheLimit, because only a primary event with network available triggers a send
            // here.
            await this.EnqueueAsync(userEvents.ToList());

            if (userEvents.Any(e => e.Priority == EventPriority.Primary) && this._networkStatus.IsNetworkAvailable)
            {
               await this.SendQueueAsync();
            }
         }
         finally
         {
            this._semaphore.Release();
         }
      }

      /// <summary>
      /// Sends without re-queuing failed batches. The queue is then cleared and the empty cache
      /// saved, even when offline, so any event not delivered is discarded.
      /// </summary>
      public async Task FlushAsync()
      {
         await this._semaphore.WaitAsync();
         try
         {
            if (!this._initialised)
            {
               await this.InitialiseAsync();
            }

            if (this._networkStatus.IsNetworkAvailable)
            {
               await this.SendQueueAsync(retryFailedBatches: false);
            }
            this.BatcherQueue.Clear();
            await this.SerializeAsync();
         }
         finally
         {
            this._semaphore.Release();
         }
      }

      private async Task ProcessSecondaryEvent(UserEvent userEvent)
      {
         // With CacheLimit 10, a queue holding 9 events gives 9 + 1 >= 10, so this event and the
         // queue are sent.
         if (this.BatcherQueue.Count + 1 >= this.CacheLimit)
         {
            await this.SendQueueAsync(userEvent);
            return;
         }

         // A primary event still queued, for example from a failed send or the loaded cache,
         // forces a send instead of more waiting.
         if (this.BatcherQueue.Count(x => x.Priority == EventPriority.Primary) > 0)
         {
            await this.SendQueueAsync(userEvent);
            return;
         }

         await this.EnqueueAsync(userEvent);
      }

      private async Task InitialiseAsync()
      {
         if (!this._initialised)
         {
            bool cacheExists = await this._serializer.ExistsAsync(FgCacheFileName, isExternalStorage: false);

            if (cacheExists)
            {
               // A null load result is ignored and leaves the queue as it was.
               UserEvent[] cachedEvents = await this._serializer.LoadAsync<UserEvent[]>(FgCacheFileName);
               if (cachedEvents != null)
               {
                  this.BatcherQueue.AddRange(cachedEvents);
               }
            }

            this._initialised = true;
         }
      }

      private async Task SendQueueAsync(UserEvent eventToSend = null, bool retryFailedBatches = true)
      {
         List<List<UserEvent>> allBatches = await this.GetAllBatchesAsync(eventToSend);

         var allTasks = new Task[allBatches.Count];
         for (var i = 0; i < allBatches.Count; i++)
         {
            // All batches are posted at the same time, and the method waits for all of them before
            // checking results.
            allTasks[i] = _musicClient.AddUserHistoryAsync(allBatches[i]);
         }

         await Task.WhenAll(allTasks);

         //retry batches which have failed for some reason other than invalid data.
         for (var i = 0; i < allBatches.Count; i++)
         {
            var currentTask = (Task<Response>)allTasks[i];
            // A null result is not re-queued, so that batch is dropped.
            if (retryFailedBatches && currentTask.Result != null)
            {
               HttpStatusCode? statusCode = currentTask.Result.StatusCode;

               // Bad requests are treated as invalid data and dropped. Other failures are
               // re-queued, which also moves their primary events back to the front.
               if (statusCode != HttpStatusCode.BadRequest &&
                   currentTask.Result.Succeeded == false)
               {
                  //If for any reason a batch wasn't successfully sent then add it to the queue
                  await this.EnqueueAsync(allBatches[i]);
               }
            }
         }
      }

      private async Task EnqueueAsync(UserEvent userEvent)
      {
         var events = new List<UserEvent>();
         events.Add(userEvent);
         await this.EnqueueAsync(events);
      }

      private async Task EnqueueAsync(List<UserEvent> userEvents)
      {
         // Add secondary events to the end of the queue.
         this.BatcherQueue.AddRange(userEvents.Where(x => x.Priority == EventPriority.Secondary));
         // Add Primary events to the front of the queue.
         this.BatcherQueue.InsertRange(0, (userEvents.Where(x => x.Priority == EventPriority.Primary)));

         // Trimming the queue

         // Allow a leeway so the queue is not trimmed on just one extra event
         int leeway = 10;
         // With a maximum of 1500 and a leeway of 10, a count of 1511 is trimmed to 1500, while
         // 1510 is left alone. Removal is from the tail, so recent secondary events are lost
         // first.
         if (this.BatcherQueue.Count > this._maxNumberEvents + leeway)
         {
            this.BatcherQueue.RemoveRange(this._maxNumberEvents, this.BatcherQueue.Count - this._maxNumberEvents);
         }

         await this.SerializeAsync();
      }

      private async Task SerializeAsync()
      {
         await this._serializer.SaveAsync(FgCacheFileName, this.BatcherQueue.ToArray());
      }

      /// <summary>
      /// Takes up to _maxBatchSize events from the front and removes them from the queue before
      /// sending. An empty queue returns an empty list without saving.
      /// </summary>
      private async Task<List<UserEvent>> DequeueNextBatchAsync()
      {
         var eventsToSend = new List<UserEvent>();

         // Populate list of eventsToSend
         if (this.BatcherQueue.Count > 0)
         {
            // This returns a list of the events to send and doesn't remove them from the events queue
            eventsToSend.AddRange(this.BatcherQueue.Take(this._maxBatchSize));

            // Delete the events from the FG cache. We need to delete because if for any reason the events were
            // secondary events and therefore not sent then we are going to add them to the retry batch.
            this.BatcherQueue.RemoveRange(0, eventsToSend.Count);

            await this.SerializeAsync();
         }

         return eventsToSend;
      }

      private async Task<List<List<UserEvent>>> GetAllBatchesAsync(UserEvent eventToInclude = null)
      {
         // First insert the background events to the front of the queue.
         var bgEvents = await this._backgroundEventsBatcher.GetEventsAsync();
         // Background events go ahead of everything else and are sent first. They reach the cache
         // file only through the save made when a batch is dequeued.
         this.BatcherQueue.InsertRange(0, bgEvents);

         var allBatches = new List<List<UserEvent>>();
         List<UserEvent> nextBatch;

         do
         {
            nextBatch = await this.DequeueNextBatchAsync();

            // The extra event goes only into the first batch, so that batch can hold _maxBatchSize
            // + 1 events.
            if (eventToInclude != null)
            {
               nextBatch.Add(eventToInclude);
               eventToInclude = null; // Nullify it
            }

            if (nextBatch.Count > 0)
            {
               DebugLogger.Instance.WriteLog("AnalyticsBatcher:GetAllBatchesAsync | Processing batch of size {0}.", nextBatch.Count);
               allBatches.Add(nextBatch);
            }
         }
         while (nextBatch.Count > 0);

         return allBatches;
      }

      // Used when no background events batcher is supplied
      private class NullBackgroundEventsBatcher : IBackgroundEventsBatcher
      {
         public Task<List<UserEvent>> GetEventsAsync()
         {
            // Hands back the same empty list on every call. Inserting it adds nothing to the
            // queue.
            return Task.FromResult(this._noEvents);
         }

         private readonly List<UserEvent> _noEvents = new List<UserEvent>();
      }
   }
}
