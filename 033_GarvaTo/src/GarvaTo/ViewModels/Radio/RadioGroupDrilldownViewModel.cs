/*
 * Shows the mixes of one mix group on a drilldown page and keeps each mix's offline download state
 * current. Init sets the group and a title-cased view title. Each resume subscribes to the offline
 * model's status and progress events, loads the mixes (recommended ones from the taste profile,
 * featured ones from the mixes model, otherwise fetched through a requester), then brings download
 * state up to date from the offline model. Pause removes the event handlers. The three commands
 * are built on first access and then reused.
 */
namespace GarvaTo.ViewModels.Radio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Commands;
    using Converters;
    using Features;
    using Features.ClientSpecific;
    using Features.Download;
    using Features.Environment;
    using Features.Extensions;
    using Features.Mixes;
    using Features.Player;
    using Features.Types.Radio;
    using Features.UserHistory.Schema;
    using Features.Utilities;
    using Features.Utilities.Logging;
    using GarvaTo.Features.Account.Taste;
    using GarvaTo.Features.Offline;
    using Navigation;
    using Nokia.Music.Types;
    using Strings;
    using Nokia.Music.Private.Serialisation;
    using Nokia.Music;
    using GarvaTo.Navigation;

    public class RadioGroupDrilldownViewModel : BaseViewModel
    {
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly Mixes.IMixesModel _mixesModel;
        private readonly ITasteProfile _tasteProfile;

        private MixGroup _mixGroup;
        private IList<MixWrapper<Mix>> _mixes;
        private IAsyncMusicCommand<MixWrapper<Mix>> _offlineMixCommand;
        private IAsyncMusicCommand<MixWrapper<Mix>> _playMixCommand;
        private IMusicCommand<MixWrapper<Mix>> _showMixInfoCommand;
        private ISerialiser _serialiser;
        private IOfflineMixesModel _offlineMixesModel;

        public int? Count { get; set; }

        public MixGroup MixGroup
        {
            get { return this._mixGroup; }
            protected set { this.SetProperty(ref this._mixGroup, value); }
        }

        public IList<MixWrapper<Mix>> Mixes
        {
            get { return this._mixes; }
            protected set
            {
                this.SetProperty(ref this._mixes, value);
                // NumberOfMixes has no setter and is computed from Mixes, so raising its change
                // here keeps the count label in step with the list.
                this.RaisePropertyChanged(() => this.NumberOfMixes);
            }
        }

        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.RadioGroupDrilldown;
            }
        }

        protected override bool SupportsMiniPlayer
        {
            get 
            { 
                return true;
            }
        }

        /// <summary>
        /// Empty when Mixes is null or empty; otherwise a format string chosen by count, e.g. one
        /// mix uses C_MixesCountSingular and three use C_MixesCountPlural with 3 substituted.
        /// </summary>
        public string NumberOfMixes
        {
            get
            {
                var returnValue = string.Empty;
                if (this.Mixes != null && this.Mixes.Count != 0)
                {
                    if (this.Mixes.Count == 1)
                        returnValue = Translation.C_MixesCountSingular;
                    else
                        returnValue = Translation.C_MixesCountPlural;

                    return string.Format(returnValue, this.Mixes.Count);
                }
                else
                    return returnValue;
            }
        }

        public IAsyncMusicCommand<MixWrapper<Mix>> OfflineMixCommand
        {
            get
            {
                // Created once and cached, so every read returns the same command instance to the
                // bindings.
                this._offlineMixCommand = this._offlineMixCommand ?? new AsyncCommand<MixWrapper<Mix>>(this.DoOfflineMixCommandAsync);

                return this._offlineMixCommand;
            }
        }

        public IAsyncMusicCommand<MixWrapper<Mix>> PlayMixCommand
        {
            get
            {
                // The command plays wrapper.Item, so it expects a wrapper that holds a mix.
                this._playMixCommand = this._playMixCommand ?? new AsyncCommand<MixWrapper<Mix>>(async wrapper =>
                {
                    await this._initiatePlayback.PlayMix(wrapper.Item);
                });

                return this._playMixCommand;
            }
        }

        public IMusicCommand<MixWrapper<Mix>> ShowMixInfoCommand
        {
            get
            {
                this._showMixInfoCommand = this._showMixInfoCommand ?? new Command<MixWrapper<Mix>>(this.ShowMixInfo);

                return this._showMixInfoCommand;
            }
        }

        public RadioGroupDrilldownViewModel(
            ICurrentStoreConfiguration storeConfiguration,
            IInitiatePlayback initiatePlayback,
            Mixes.IMixesModel mixesModel,
            IOfflineMixesModel offlineMixesModel,
            ITasteProfile tasteProfile,
            ISerialiser serialiser)
        {
            this._storeConfiguration = storeConfiguration;
            this._initiatePlayback = initiatePlayback;
            this._mixesModel = mixesModel;
            this._tasteProfile = tasteProfile;
            this._serialiser = serialiser;
            this._offlineMixesModel = offlineMixesModel;
        }

        /// <summary>
        /// ResumeHookAsync reads the group stored here to decide how the mixes are loaded.
        /// </summary>
        public void Init(MixGroup mixGroup)
        {
            this.MixGroup = mixGroup;

            var titlecase = new TitlecaseConverter();
            // The binding converter is called directly here, with no parameter or culture.
            this.ViewTitle = (string)titlecase.Convert(mixGroup.Name, typeof(string), null, null);
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Handlers are attached before loading; events that arrive while Mixes is still null
            // are ignored by UpdateDownload, and UpdateOfflineStatusOfMixItems catches up
            // afterwards.
            this._offlineMixesModel.StatusCalculated += this.OnDownloadStatusCalculated;
            this._offlineMixesModel.ProgressCalculated += OnDownloadProgressCalculated;

            await base.ResumeHookAsync(suppressNavigation);

            await this.RequestMixes();

            // Runs after loading so the state it writes lands on the wrappers now in Mixes.
            this.UpdateOfflineStatusOfMixItems();
        }

        public override void PauseHook()
        {
            base.PauseHook();
            // Mirrors the subscriptions in ResumeHookAsync, so repeated resume and pause cycles do
            // not stack duplicate handlers.
            this._offlineMixesModel.StatusCalculated -= this.OnDownloadStatusCalculated;
            this._offlineMixesModel.ProgressCalculated -= OnDownloadProgressCalculated;
        }

        private void OnDownloadStatusCalculated(object sender, OfflineEventArgs e)
        {
            this.UpdateDownload(e);
        }

        private void OnDownloadProgressCalculated(object sender, OfflineEventArgs e)
        {
            this.UpdateDownload(e);
        }

        /// <summary>
        /// Status and progress events share this path: the first wrapper whose mix is equivalent to
        /// the event's mix is updated, and events for mixes not shown on this page are dropped.
        /// </summary>
        private void UpdateDownload(OfflineEventArgs e)
        {
            if (e.OfflineMix != null && e.OfflineMix.Mix != null)
            {
                var itemToUpdate =
                    this.Mixes?.FirstOrDefault(x => x.Item != null && x.Item.IsEquivalent(e.OfflineMix.Mix));

                if (itemToUpdate != null)
                {
                    this.UpdateItemDownloadInformation(itemToUpdate, e.OfflineMix.DownloadStatus, e.OfflineMix.DownloadProgress);
                }    
            }
        }

        /// <summary>
        /// Land the latest offline status information of the mix items,
        /// in case we changed the page while downloading - we would
        /// have lost the changes while the page was not shown
        /// </summary>
        private void UpdateOfflineStatusOfMixItems()
        {
            // An InvalidOperationException during the loop is swallowed, which stops the pass and
            // leaves later wrappers with their previous state.
            try
            {
                if (this.Mixes != null)
                {
                    foreach (var mix in this.Mixes)
                    {
                        if (mix?.Item != null)
                        {
                            var offlineItem =
                                this._offlineMixesModel.OfflineMixes?.FirstOrDefault(offlineMix => mix.Item.IsEquivalent(offlineMix.Mix));

                            if (offlineItem != null)
                            {
                                UpdateItemDownloadInformation(mix, offlineItem.DownloadStatus, offlineItem.DownloadProgress);
                            }
                            else
                            {
                                // Mixes with no offline entry are reset to NotDownloaded with zero
                                // progress, so a wrapper does not keep a stale status.
                                UpdateItemDownloadInformation(mix, DownloadStatus.NotDownloaded, 0);
                            }
                        }
                    }                 
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void UpdateItemDownloadInformation(MixWrapper<Mix>item, DownloadStatus status, double progress)
        {
            // Both values are assigned together through the dispatcher instead of on the calling
            // thread.
            Dispatcher.ToUiLazy(() =>
            {
                item.DownloadStatus = status;
                item.DownloadProgress = progress;
            });
        }

        /// <summary>
        /// Builds a requester for the group id with the store's exclusivity setting and the page's
        /// cancellation token; on success the returned mixes are wrapped into Mixes, otherwise an
        /// error is chosen from the network state and the last response.
        /// </summary>
        protected async Task RequestMixGroup(string id)
        {
            this.IsLoading = true;
            var requester = 
                new MixesDrilldownRequester(id, _storeConfiguration.Exclusivity, this.GlobalCancellationToken, this.MusicClient, this._serialiser, this.Dispatcher);
            if (await requester.InitialiseAsync())
            {
                this.Mixes = requester.Mixes.Wrap();
                this.IsLoading = false;
            }
            else
            {
                this.IsLoading = false;

                // Without a network the error's callback closes this page when dismissed, and the
                // return skips the other messages.
                if (this.DeviceDetails.NetworkConnectionType == ConnectionType.NoNetwork)
                {
                    MessageBoxService.ShowGarvaToError(ErrorState.ServerError, "RGDVM1",
                        r => this.Close(this), false);
                    this.IsLoading = false;
                    return;
                }
                // A cancelled call shows nothing; a timeout reports NoConnection and any other
                // failure NoServerResponse.
                if(!(requester.LastResponse.Error is ApiCallCancelledException))
                {
                    if (requester.LastResponse.RequestTimedOut)
                    {
                        MessageBoxService.ShowGarvaToError(ErrorState.NoConnection, "RGDVM2");
                    }
                    else
                    {
                        MessageBoxService.ShowGarvaToError(ErrorState.NoServerResponse, "RGDVM3");
                    }
                }
            }
        }

        private void ShowMixInfo(MixWrapper<Mix> wrapper)
        {
            // The mix is passed in serialised form, together with this page's name as the parent
            // page.
            this.ShowViewModel<MixInfoViewModel>(
                new
                {
                    mix = wrapper.Item.Serialise(),
                    parentNavigationPageName = this.NavigationPageName
                });
        }

        private async Task DoOfflineMixCommandAsync(MixWrapper<Mix> wrapper)
        {
            Logger.Info(this, "Take mix offline: {0}", wrapper.Item.Name);

            // The wrapper is marked Queued at once only when it is not downloaded and the offline
            // model allows the mix.
            if (wrapper.DownloadStatus == DownloadStatus.NotDownloaded && this._offlineMixesModel.CanOfflineMix(wrapper.Item))
            {
                wrapper.DownloadStatus = DownloadStatus.Queued;
            }

            // The download is registered for analytics whatever the status check above decided.
            DownloadAnalyticsCollector.RegisterDownload(wrapper.Item, NavigationAnalyticsCollector.CurrentNavigationAnalytics());

            // A false result resets the wrapper to NotDownloaded, undoing the Queued mark.
            if (!await this._initiatePlayback.OfflineMix(wrapper.Item, false))
            {
                wrapper.DownloadStatus = DownloadStatus.NotDownloaded;
            }
        }

        private async Task RequestMixes()
        {
            // Recommended mixes take precedence and replace Mixes on every resume, even when a
            // list is already loaded.
            if (this.ShowRecommendedMixes())
            {
                return;
            }

            // The Mixes null check means featured or fetched lists load once for this view model,
            // and later resumes reuse them.
            if (this.MixGroup != null && this.Mixes == null)
            {
                if (this.MixGroup.IsFeatured())
                {
                    this.Mixes = this._mixesModel.FeaturedRadioStations.Wrap();
                }
                else
                {
                    await this.RequestMixGroup(this.MixGroup.Id);
                }
            }
        }

        private bool ShowRecommendedMixes()
        {
            // All four checks must pass, so a recommended group whose taste-profile list is null
            // or empty falls through to the featured or fetch path in RequestMixes.
            if (this.MixGroup.IsRecommended() && 
                this._tasteProfile.RecommendedMixGroup != null && 
                this._tasteProfile.RecommendedMixGroup.Mixes != null && 
                this._tasteProfile.RecommendedMixGroup.Mixes.Count > 0)
            {
                this.Mixes = this._tasteProfile.RecommendedMixGroup.Mixes.Wrap();
                return true;
            }

            return false;
        }
    }
}
