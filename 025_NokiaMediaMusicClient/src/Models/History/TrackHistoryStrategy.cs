/*
 * Records track events: downloads go into the local radio data repository, and other playback
 * actions are trimmed and queued with a user-history batcher that is flushed after a short quiet
 * period. Save events also write the track's product into a matching stored mix event. Scrobbling
 * shares three fields: the lazily created batcher, the time of the last scrobble and a flag
 * marking a running cooldown loop. Fetch and Delete read and remove stored product events.
 */
namespace Nokia.Media.MusicClient.Models.History
{
    using System;
    using Nokia.Music.Features.Extensions;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Nokia.Media.AudioAgent.Core;
    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Media.AudioAgent.Core.Extensions;
    using Nokia.Media.AudioAgent.Core.Models.History;
    using Nokia.Media.AudioAgent.Core.Models.Radio;
    using Nokia.Media.MusicClient.Models.Analytics;
    using Nokia.Media.MusicClient.Models.CommonFeatures;
    using Nokia.Music.Types;

    public class TrackHistoryStrategy : IHistoryStrategy
    {
        private readonly IRadioDataRepositoryProvider _dataRepositoryProvider;

        private readonly IFeatureInjection _featureInjection;

        private readonly IPrivacySettings _privacySettings;

        /// <summary>
        /// Time the last event was queued; the cooldown loop keeps waiting until two seconds have
        /// passed since it, so each new scrobble pushes the flush back.
        /// </summary>
        private DateTime _lastScrobble;

        /// <summary>
        /// Set before a cooldown loop starts and cleared when it ends, so scrobbles during the loop
        /// only move the timestamp instead of starting another loop.
        /// </summary>
        private bool _scrobbleCooldownActive;

        /// <summary>
        /// Created on the first scrobble and reused afterwards.
        /// </summary>
        private IUserHistoryBatcher _scrobbler;

        public TrackHistoryStrategy(
            IRadioDataRepositoryProvider dataRepositoryProvider,
            IFeatureInjection featureInjection,
            IPrivacySettings privacySettings)
        {
            _dataRepositoryProvider = dataRepositoryProvider;
            _featureInjection = featureInjection;
            _privacySettings = privacySettings;
        }

        /// <summary>
        /// Removes every stored product event whose track name and artist name both equal the given
        /// event's; product Id is not compared.
        /// </summary>
        public void Delete(UserEvent userEvent)
        {
            IList<ProductEventData> allTracks = _dataRepositoryProvider.Value.FetchProducts().ToList();
            List<ProductEventData> tracksToDelete =
                allTracks.Where(track => track.Event.Product.Name == userEvent.Product.Name &&
                                         track.Event.Product.ArtistName == userEvent.Product.ArtistName).ToList();
            _dataRepositoryProvider.Value.DeleteProducts(tracksToDelete);
        }

        public IEnumerable<UserEvent> Fetch()
        {
            return _dataRepositoryProvider.Value.FetchProducts().Select(e => e.Event);
        }

        public async Task Store(UserEvent userEvent)
        {
            // Unknown, AppStart and Delete store nothing, Save updates a mix and scrobbles,
            // Download is stored locally, and every other action is scrobbled.
            switch (userEvent.Action)
            {
                case UserEventAction.Unknown:
                case UserEventAction.AppStart:
                case UserEventAction.Delete:
                    // Do nothing for these cases, where we are just re-starting or resetting when link clicked
                    break;
                case UserEventAction.Save:
                    // We don't want to store this event, but instead point to another event eg. series mix product.
                    Task mixUpdate = UpdateMixAsync(userEvent);
                    await ScrobbleTrackAsync(userEvent);
                    await mixUpdate;
                    break;
                case UserEventAction.Download:
                    await Task.Run(() => { _dataRepositoryProvider.Value.AddProduct(userEvent); });
                    break;
                default:
                    await ScrobbleTrackAsync(userEvent);
                    break;
            }
        }

        /// <summary>
        /// Returns (true, empty message) when a product is present, otherwise false with the
        /// reason.
        /// </summary>
        public Tuple<bool, string> Validate(UserEvent userEvent)
        {
            if (userEvent.Product == null)
            {
                return Tuple.Create(false, "Track events need a product element present.");
            }

            return Tuple.Create(true, string.Empty);
        }

        private static bool NotLocalPlayback(UserEvent userEvent)
        {
            // A track with a null or empty product Id is treated as local playback.
            return !string.IsNullOrEmpty(userEvent.Product.Id);
        }

        /// <summary>
        /// Polls once a second until two seconds pass without a scrobble. Example: scrobble at 0 s
        /// and again at 1.5 s; checks at about 1 s, 2 s and 3 s see ages 1, 0.5 and 1.5, and the
        /// check at about 4 s sees 2.5 and flushes.
        /// </summary>
        private async void ScrobbleCooldownAsync()
        {
            const int CooldownTimeMs = 1000;
            TimeSpan age = DateTime.UtcNow - _lastScrobble;

            while (age.TotalSeconds < 2)
            {
                await Task.Delay(CooldownTimeMs).ConfigureAwait(continueOnCapturedContext: false);
                age = DateTime.UtcNow - _lastScrobble;
            }

            bool accountReady = await _featureInjection.AccountInstance.ToStateAsync().ConfigureAwait(false);
            if (accountReady)
            {
                _scrobbler.SendUserHistories(_featureInjection.AccountInstance.Id);
            }

            _scrobbleCooldownActive = false;
        }

        private async Task ScrobbleTrackAsync(UserEvent userEvent)
        {
            // Catalogue tracks are always scrobbled; local tracks only when secondary data capture
            // is enabled.
            if (NotLocalPlayback(userEvent) || _privacySettings.SecondaryDataCaptureEnabled)
            {
                if (_featureInjection.AccountInstance.Id == null)
                {
                    // wait profile to be initialized
                    await _featureInjection.AccountInstance.ToStateAsync().ConfigureAwait(false);
                }

                if (_scrobbler == null)
                {
                    _scrobbler = _featureInjection.CreateUserHistoryBatcher();
                }

                // Reduces the product to its Id so no other product details are sent.
                if (userEvent.Product.Id != null)
                {
                    userEvent.Product = new Product { Id = userEvent.Product.Id };
                }

                if (userEvent.Mix != null)
                {
                    // do not send mix name to table storage
                    userEvent.Mix = userEvent.Mix.Clone();
                    userEvent.Mix.Name = null;

                    // A mix with neither Id nor seeds is seeded with the user's account Id.
                    if (userEvent.Mix.Id == null && !userEvent.Mix.Seeds.AnySafe())
                    {
                        userEvent.Mix.Seeds = new SeedCollection(new[] { Seed.FromUserId(_featureInjection.AccountInstance.Id) });
                    }
                }

                userEvent.Visibility = _privacySettings.SecondaryDataCaptureEnabled
                                           ? UserEventVisibility.Public
                                           : UserEventVisibility.Private;
                // Set before the account await so the cooldown measures from this event.
                _lastScrobble = DateTime.UtcNow;

                // If the account is not ready, this event is not queued.
                if (await _featureInjection.AccountInstance.ToStateAsync())
                {
                    _scrobbler.AddUserHistory(_featureInjection.AccountInstance.Id, userEvent, false);
                }

                if (!_scrobbleCooldownActive)
                {
                    _scrobbleCooldownActive = true;
                    // Not awaited, so the store call returns without waiting for the flush.
                    ScrobbleCooldownAsync();
                }
            }
        }

        private async Task UpdateMixAsync(UserEvent userEvent)
        {
            /* Update any existing series mix events with this radio track. Used to update 
             * the name/artist that is displayed for each main playlist item. 
             */
            Product prod = userEvent.Product;
            if (userEvent.Mix != null)
            {
                await Task.Run(
                    () =>
                    {
                        // Takes the first stored mix whose mix PrivateEquals the event's; when
                        // none matches, nothing is updated.
                        MixEventData original =
                            _dataRepositoryProvider.Value.FetchMixes().FirstOrDefault(
                                m => m.Event.Mix.PrivateEquals(userEvent.Mix));

                        if (original != null)
                        {
                            UserEvent updatedEvent = original.Event;
                            updatedEvent.Product = prod;
                            original.Event = updatedEvent;
                            _dataRepositoryProvider.Value.Update(original);
                        }
                    });
            }
        }
    }
}
