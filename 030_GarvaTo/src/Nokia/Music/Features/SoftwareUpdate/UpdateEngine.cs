/*
 * Checks once the app has been in use for more than two days whether newer client versions exist,
 * and raises UpdateAvailable with the result. Configure must run before CheckUpdateAsync, because
 * InitialiseCore throws if it has not. CheckUpdateAsync goes through the base class's
 * InitialiseAsync, which calls InitialiseCore. The event fires only when an UpdateResponse has
 * been stored.
 */
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Update;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Nokia.Music.Features.SoftwareUpdate
{
    public sealed class UpdateEngine : InitialisableLockBase, IUpdateEngine
    {
        private readonly IMusicClient _client;
        private bool _configured;
        private string _currentClientVersion;
        private DateTime? _firstTimeUseTimestampInUtc;

        public UpdateEngine(IDispatcher dispatcher, IMusicClient client)
            : base(dispatcher)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            _client = client;
        }

        public UpdateResponse UpdateResponse { get; private set; }

        /// <summary>
        /// Supplies the first-use time and current version that InitialiseCore reads; a null
        /// timestamp makes every check return false without contacting the server.
        /// </summary>
        public void Configure(DateTime? firstTimeUseTimestampInUtc, string currentClientVersion)
        {
            _configured = true;
            _firstTimeUseTimestampInUtc = firstTimeUseTimestampInUtc;
            _currentClientVersion = currentClientVersion;
        }

        private Action<UpdateResponse> eventHandlerUpdateAvailable;
        public event Action<UpdateResponse> UpdateAvailable
        {
            add
            {
                Action<UpdateResponse> prevHandler;
                Action<UpdateResponse> newHandler;
                do
                {
                    // Lock-free subscription: the current delegate list is read and combined, and
                    // the swap is retried if another thread changed the field in between, so
                    // concurrent adds are not lost.
                    prevHandler = this.eventHandlerUpdateAvailable;
                    newHandler = (Action<UpdateResponse>)Delegate.Combine(prevHandler, value);
                } while (Interlocked.CompareExchange<Action<UpdateResponse>>(ref this.eventHandlerUpdateAvailable, newHandler, prevHandler) != prevHandler);
            }

            remove
            {
                Action<UpdateResponse> prevHandler;
                Action<UpdateResponse> newHandler;
                do
                {
                    // Same compare-and-swap retry as add, so a removal racing with another add or
                    // remove still takes effect.
                    prevHandler = this.eventHandlerUpdateAvailable;
                    newHandler = (Action<UpdateResponse>)Delegate.Remove(prevHandler, value);
                } while (Interlocked.CompareExchange<Action<UpdateResponse>>(ref this.eventHandlerUpdateAvailable, newHandler, prevHandler) != prevHandler);
            }
        }

        public async Task CheckUpdateAsync()
        {
            await InitialiseAsync();

            // No event is raised when no newer version was reported or the check was skipped.
            if (this.UpdateResponse != null)
            {
                FireUpdateEvent();
            }
        }

        protected override async Task<bool> InitialiseCore()
        {
            if (!_configured)
            {
                throw new InvalidOperationException("Configure has not been called");
            }

            // are we ready to check for updates (e.g. 48 hours elapsed)?
            if (_firstTimeUseTimestampInUtc.HasValue)
            {
                // A first use at 10:00 UTC on one day allows checks only after 10:00 UTC two days
                // later.
                if (_firstTimeUseTimestampInUtc.Value.AddDays(2) < DateTime.UtcNow)
                {
                    var response = await _client.GetClientVersionsAsync(_currentClientVersion);
                    if (response.Succeeded)
                    {
                        // check for update...
                        if (response.Any())
                        {
                            // The update counts as mandatory if any returned version is mandatory,
                            // even when that version is not the latest one.
                            UpdateType type = response.Any(x => x.Mandatory) ? UpdateType.Mandatory : UpdateType.Optional;
                            // Sorting descending with the VersionId comparer and taking First
                            // picks the highest VersionId.
                            var latestVersion = response.OrderByDescending(x => x, new ClientVersionComparer()).First();
                            Logger.Debug(this, "Update type: '{0}'. LatestVersion: '{1}'.", type, latestVersion.VersionId);
                            this.UpdateResponse = new UpdateResponse { Type = type, Version = latestVersion.VersionId.ToString() };
                        }

                        // A successful call with an empty list still returns true, but
                        // UpdateResponse stays null.
                        return true;
                    }
                    else if (response.StatusCode.HasValue && 
                        response.StatusCode == System.Net.HttpStatusCode.NotFound && 
                        response.FoundGarvaToHeader == true)
                    {
                        // A 404 that carries the GarvaTo header also returns true without
                        // recording an update.
                        return true;
                    }
                }
            }

            // This covers no timestamp, a timestamp less than two days old, and any other failed
            // response.
            return false;
        }
    
        private void FireUpdateEvent()
        {
            // Copying to a local means that a concurrent unsubscribe after the null check cannot
            // make the invocation hit null.
            var handler = eventHandlerUpdateAvailable;
            if(handler != null){
                handler(this.UpdateResponse);
            }
        }
    }
}
