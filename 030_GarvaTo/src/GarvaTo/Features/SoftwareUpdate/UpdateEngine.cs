/*
 * Asks the music client for client versions newer than the current one and raises UpdateAvailable
 * when any are returned. Configure must be called before CheckUpdateAsync, because InitialiseCore
 * throws otherwise. InitialiseCore, the override of the base class's initialisation step, stores
 * an UpdateResponse describing the highest returned version. CheckUpdateAsync then passes that
 * response to subscribers.
 */
namespace GarvaTo.Features.SoftwareUpdate
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using GarvaTo.Features.Utilities;
    using GarvaTo.Features.Utilities.Logging;
    using Nokia.Music.Private;
    using Nokia.Music.Private.Types.Update;
    using Nokia.Music;

    public sealed class UpdateEngine : InitialisableLockBase, IUpdateEngine
    {
        private readonly IMusicClient _client;
        private bool _configured;
        private string _currentClientVersion;
        private DateTime? _firstTimeUseTimestampInUtc;

        public UpdateResponse UpdateResponse { get; private set; }

        public UpdateEngine(IDispatcher dispatcher, IMusicClient client)
            : base(dispatcher)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            _client = client;
        }

        public void Configure(DateTime? firstTimeUseTimestampInUtc, string currentClientVersion)
        {
            _configured = true;
            _firstTimeUseTimestampInUtc = firstTimeUseTimestampInUtc;
            _currentClientVersion = currentClientVersion;
        }

        public event Action<UpdateResponse> UpdateAvailable;

        /// <summary>
        /// Fires whenever UpdateResponse is set after initialisation, including a response left by
        /// an earlier run.
        /// </summary>
        public async Task CheckUpdateAsync()
        {
            await InitialiseAsync();
            if (UpdateResponse != null)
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

            // Version check should not be done within 2 days of install
            if (_firstTimeUseTimestampInUtc.HasValue && ((_firstTimeUseTimestampInUtc.Value.AddDays(2)) < DateTime.UtcNow))
            {
                // Only runs once more than two days have passed since first use; with no timestamp
                // or a newer one, nothing is requested and false is returned.
                ListResponse<ClientVersion> response = await _client.GetClientVersionsAsync(_currentClientVersion);

                if (response.Succeeded)
                {
                    if (response.Any())
                    {
                        // One mandatory entry anywhere in the list forces the update, even if that
                        // entry is not the latest version.
                        var updateType = response.Any(x => x.Mandatory) ? UpdateType.Forced : UpdateType.Optional;
                        var latestVersion = response.OrderByDescending(x => x, new ClientVersionComparer()).First();

                        Logger.Debug(this, "Update type: '{0}'. LatestVersion: '{1}'.", updateType, latestVersion.VersionId);

                        UpdateResponse = new UpdateResponse { Type = updateType, Version = latestVersion.VersionId.ToString() };
                    }

                    // A success with an empty list still returns true but leaves UpdateResponse
                    // null, so no event fires.
                    return true;
                }
                
                // A 404 that carries the GarvaTo header counts as a finished check, like a success
                // with no versions.
                if (response.StatusCode.HasValue && response.StatusCode == System.Net.HttpStatusCode.NotFound && response.FoundGarvaToHeader.GetValueOrDefault())
                {
                    return true;
                }
            }

            return false;
        }

        private void FireUpdateEvent()
        {
            var handler = UpdateAvailable;
            if (handler != null)
            {
                handler(UpdateResponse);
            }
        }
    }
}
