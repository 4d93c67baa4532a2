namespace Nokia.Media.MusicClient.Models.Radio.Offline
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.ViewModels.Radio;
using Nokia.Music;
using Nokia.Music.Features.UserOperations;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Threading;
    using SoundQuality = Nokia.Music.Private.Commands.SoundQuality;

#pragma warning disable 419

    /// <summary>
    /// Client logic handler for the offline radio section of the application.
    /// </summary>
    public sealed partial class OfflineRadioModel : OfflineCore, IOfflineRadio
    {
        #region Methods

        /// <summary>
        /// Adds the radio station to offline model.
        /// </summary>
        /// <param name="radioStation">The station to add to the model. Cannot be <c>null</c>.</param>
        /// <returns>Task to await.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if <paramref name="radioStation"/> is <c>null</c>.</exception>
        public async Task<bool> AddStationAsync(Mix radioStation)
        {
            if (radioStation == null)
            {
                throw new ArgumentNullException("radioStation");
            }

            // A station that is already offline counts as success, so limits and consent are not
            // checked again.
            if (this.Exists(radioStation))
            {
                return true;
            }

            this.CheckForLowDiskSpace();

            return await this.CheckLimitAndDoAsync(radioStation, this.DoAddStationAsync, true);
        }

        /// <summary>
        /// Checks the offline station limits and performs the given action if allowed.
        /// </summary>
        /// <param name="radioStation">The radio station.</param>
        /// <param name="doAction">The action to perform on the station.</param>
        /// <param name="actionIncreasesStationCount">True if the action adds a new offline station.</param>
        /// <returns>Task returning true if the action was performed, false otherwise.</returns>
        private async Task<bool> CheckLimitAndDoAsync(
            Mix radioStation,
            Func<Mix, Task> doAction,
            bool actionIncreasesStationCount)
        {
            var tsc = new TaskCompletionSource<bool>();

            this.PerformAsSecureOperationIfRequired(() =>
            {
                this.RadioDataChargesWarningModel.EnsureDataChargesWarningAcknowledged();

                // A stored limit overrun blocks every action, while reaching the limit blocks only
                // actions that add a station; an action that keeps the count the same can still
                // run at the limit.
                if ((actionIncreasesStationCount && this.IsStationLimitReached) || this.StationLimitExceeded)
                {
                    this._premiumLimitsMessager.ShowStationLimitReached();
                    // The limit message has already been shown, so the caller receives false
                    // rather than an exception.
                    tsc.SetResult(false);
                    return;
                }

                // The count passed is the number of stations stored before this action runs, so an
                // added station is not yet included.
                this.PremiumConcurrencyManager.CheckOfflineLimitStatus(
                    this.OfflineStations.Count(),
                    async canContinue =>
                    {
                        // The callback is an async lambda, so an exception escaping it would be
                        // lost; routing it into the completion source makes it surface at the
                        // await in the caller.
                        try
                        {
                            bool result = await this.OnOfflineLimitStatusCheckedAsync(
                                canContinue,
                                async () => await doAction(radioStation)).ConfigureAwait(false);
                            tsc.SetResult(result);
                        }
                        catch (Exception ex)
                        {
                            tsc.SetException(ex);
                        }
                    });
            });

            // The callback passed to PerformAsSecureOperationIfRequired may run later or never; if
            // it never runs, this await never completes, so every path inside it must set a result
            // or an exception exactly once.
            return await tsc.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// Performs the actual offlining of a radio station.
        /// </summary>
        /// <param name="radioStation">The radio station to offline.</param>
        /// <returns>Task that completes when station is offlined.</returns>
        private async Task DoAddStationAsync(Mix radioStation)
        {
            // Working on a clone keeps the caller's object from being changed by the save and the
            // later track population.
            radioStation = radioStation.Clone();
            await this.AddOfflineAsync(radioStation).ConfigureAwait(false);
            this.OnStationAdded(radioStation);

            this.Analytics.LogStationOfflined(radioStation);
            // This call is not awaited, so the add completes once the station is saved; track
            // fetch failures reach the user only through OnStationError.
            this.PopulateTracksFromServiceAsync(radioStation, UserEventInitiator.Client, null);
        }

        /// <summary>
        /// Downloads the tracks from service asynchronously.
        /// </summary>
        /// <param name="radioStation">The radio station.</param>
        /// <param name="eventInitiator">The event initiator.</param>
        /// <param name="userAllowsDownloadOverMobileConnection">Null if not applicable, true if the user allows streaming over mobile connection, false otherwise.</param>
        /// <returns>A task that monitors the operation.</returns>
        private async Task PopulateTracksFromServiceAsync(
            Mix radioStation,
            UserEventInitiator eventInitiator,
            bool? userAllowsDownloadOverMobileConnection)
        {
            // Check the user account credentials.
            IUserOperation userOperation = this.NmuUserOperationFactory.CreateNmuActivationRadioOperation(Nokia.Music.Features.Account.AccountStateRequirement.Anonymous);
            // Without account access the station stays saved but gets no tracks, and no error is
            // raised.
            bool userCanAccessServiceContent = await this.FeatureInjection.AccountInstance.ToStateAsync(userOperation).ConfigureAwait(false);

            if (!userCanAccessServiceContent)
            {
                // The user does not have a valid subscription, no tracks are populated.
                return;
            }

            // Populate tracks.
            if (radioStation.IsDynamicMix() || radioStation.IsPlayMe())
            {
                // Dynamic or play me, we will always populate these stations.
                await this.InternalAddOfflineAsync(radioStation, eventInitiator, userAllowsDownloadOverMobileConnection);
            }
            else
            {
                // Check for new tracks on curated station
                await this.PopulateTracksFromServiceCuratedAsync(radioStation, eventInitiator, userAllowsDownloadOverMobileConnection);
            }
        }
        
        /// <summary>
        /// Populates curated station with tracks.
        /// </summary>
        /// <param name="radioStation">The radio station.</param>
        /// <param name="eventInitiator">The event initiator.</param>
        /// <param name="userAllowsDownloadOverMobileConnection">Null if not applicable, true if the user allows streaming over mobile connection, false otherwise.</param>
        /// <returns>A task that monitors the operation.</returns>
        private async Task PopulateTracksFromServiceCuratedAsync(
            Mix radioStation,
            UserEventInitiator eventInitiator,
            bool? userAllowsDownloadOverMobileConnection)
        {
            IMusicClient client = this.ClientFactory.Create();
            List<SoundQuality> sqs = this.DetermineSoundQuality();
            // The request uses offset 0 with OfflinePageSize, so only the first page of tracks is
            // fetched.
            var response = await client.GetRadioStationAsync(radioStation.Id, OfflinePageSize, 0, sqs).ConfigureAwait(false);

            // The station may have been removed while the request was in flight; in that case a
            // success is ignored and a failure goes unreported.
            if (this.OfflineStations.Any(entry => entry.Station.PrivateEquals(radioStation)))
            {
                if (response.Succeeded)
                {
                    // Update station stored tracks in the station information
                    var updateTask = this.UpdateStationAsync(radioStation, response.Result.RadioTracks);

                    // Not awaited: downloads run in the background, and this method returns once
                    // the stored station has been updated.
                    this.AddOrUpdateSongsFileAsync(
                        radioStation,
                        response.Result.RadioTracks,
                        sqs.Contains(SoundQuality.High),
                        userAllowsDownloadOverMobileConnection);

                    this.RecordDownloadStart(radioStation, eventInitiator, null);

                    await updateTask.ConfigureAwait(false);
                }
                else if (eventInitiator == UserEventInitiator.Client)
                {
                    // When the initiator is the client, we want to handle the error immediately
                    this.ResponseErrorHandler.HandleError(
                        response,
                        () => this.OnStationError(radioStation, RadioError.OfflineStationTracksUnavailable),
                        () => this.OnStationError(radioStation, RadioError.Connection),
                        () =>
                        {
                            // ApiNotAvailableException and ApiCallFailedException both map to
                            // ServiceIssue.
                            if (response.Error is ApiNotAvailableException)
                            {
                                this.OnStationError(radioStation, RadioError.ServiceIssue);
                            }
                            else if (response.Error is ApiCallFailedException)
                            {
                                this.OnStationError(radioStation, RadioError.ServiceIssue);
                            }
                            else if (response.Error is InvalidApiCredentialsException)
                            {
                                this.OnStationError(radioStation, RadioError.MinimumTracksRequired);
                            }
                            else
                            {
                                this.OnStationError(radioStation, RadioError.ApplicationError);
                            }
                        });
                }
                else
                {
                    // When the initiator is the service, the user will be notified later when this download completes.
                    Logger.Warning(this, "Client-initiated curated mix service call failed: {0}", response.Error);
                }
            }
        }
        
        // Built once: the tracks of a dynamic or PlayMe station come from InternalAddOfflineAsync (OfflineRadioModel.SongFiles.cs), the copy that is built.
#if OFFLINE_RADIO_MODEL_REPEATS
        /// <summary>
        /// Populates dynamic or play me station with tracks.
        /// </summary>
        /// <param name="radioStation">The radio station.</param>
        /// <param name="eventInitiator">The event initiator.</param>
        /// <param name="userAllowsDownloadOverMobileConnection">Null if not applicable, true if the user allows streaming over mobile connection, false otherwise.</param>
        /// <returns>A task that monitors the operation.</returns>
        private async Task PopulateTracksFromServiceDynamicOrPlayMeAsync(
            Mix radioStation,
            UserEventInitiator eventInitiator,
            bool? userAllowsDownloadOverMobileConnection)
        {
            // Establish the attributes to query for and the stations to query.
            IMusicClient client = this.ClientFactory.Create();
            // Only the first quality is used here; an empty list gives the enum's default value.
            SoundQuality sq = this.DetermineSoundQuality().FirstOrDefault();
            var response = await client.CreatePlaySessionAsync(
                seedStationId: radioStation.Id,
                soundQuality: sq,
                excludeInactiveProduct: false).ConfigureAwait(false);
            // This stays null when the station is no longer stored, and the final await is
            // skipped.
            Task updateTask = null;

            if (response.Succeeded)
            {
                var responseTask = client.GetSoundQualityProductsAsync(
                    productIds: response.Result.TrackIds,
                    soundQuality: null).ConfigureAwait(false);
                // All qualities are requested for the returned track ids, so each track can be
                // matched with its products.
                var trackIdsSqProducts = await responseTask;

                // populate the tracks in orders received from service
                var tracks = this.PopulateTracksFromTrackIds(radioStation.Seed, response.Result.TrackIds, trackIdsSqProducts);

                // The local station is rebuilt with the new session id and tracks so that the
                // download pipeline and download record use the server's session.
                Mix stationOnServer = new Mix()
                {
                    DateModified = radioStation.DateModified,
                    DateAvailable = radioStation.DateAvailable,
                    ExpirationDate = radioStation.ExpirationDate,
                    Id = radioStation.Id,
                    Name = radioStation.Name,
                    RadioType = radioStation.RadioType,
                    SessionId = response.Result.SessionId,
                    Seed = radioStation.Seed,
                    Tracks = tracks.ToList(),
                    TrackSeed = radioStation.TrackSeed,
                    Type = radioStation.Type
                };

                // Unlike the curated path, the download starts even when the station is no longer
                // stored; only the stored update depends on this check.
                if (this.OfflineStations.Any(entry => entry.Station.PrivateEquals(radioStation)))
                {
                    // Update the station information
                    updateTask = this.UpdateStationAsync(radioStation, stationOnServer.Tracks);
                }

                this.InvokeDownloadPipelineAsync(
                    stationOnServer,
                    stationOnServer.Tracks.Select(t => t.Product),
                    sq == SoundQuality.High,
                    userAllowsDownloadOverMobileConnection);

                // The record uses the rebuilt station, so it carries the new session id.
                this.RecordDownloadStart(stationOnServer, eventInitiator, null);

                if (updateTask != null)
                {
                    await updateTask.ConfigureAwait(false);
                }
            }
            else if (eventInitiator == UserEventInitiator.Client)
            {
                // When the initiator is the client, we want to handle the error immediately
                this.ResponseErrorHandler.HandleError(
                    response,
                    () => this.OnStationError(radioStation, RadioError.OfflineStationTracksUnavailable),
                    () => this.OnStationError(radioStation, RadioError.Connection),
                    () =>
                    {
                        if (response.Error is ApiNotAvailableException)
                        {
                            this.OnStationError(radioStation, RadioError.ServiceIssue);
                        }
                        else if (response.Error is ApiCallFailedException)
                        {
                            this.OnStationError(radioStation, RadioError.ServiceIssue);
                        }
                        else if (response.Error is InvalidApiCredentialsException)
                        {
                            this.OnStationError(radioStation, RadioError.MinimumTracksRequired);
                        }
                        else
                        {
                            this.OnStationError(radioStation, RadioError.ApplicationError);
                        }
                    });
            }
            else
            {
                // When the initiator is the service, the user will be notified later when this download completes.
                Logger.Warning(this, "Client-initiated curated mix service call failed: {0}", response.Error);
            }
        }
#endif
#endregion
    }
#pragma warning restore 419
}
