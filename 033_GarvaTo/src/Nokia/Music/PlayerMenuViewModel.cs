/*
 * Backs the player's menu: commands share the playing radio mix as a link, open a store page to
 * buy the current track, and take the mix offline, while bindable flags decide whether the
 * purchase and high-quality entries show. The high-quality title is rebuilt from player details by
 * a handler attached in ResumeHookAsync and detached in PauseHook, so those hooks must run in
 * pairs. Sharing and going offline both do nothing unless the current playable is a RadioPlayable.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Nokia.Music.ClientSpecific;
using Nokia.Music.Commands;
using Nokia.Music.Features;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.Purchase;
using Nokia.Music.Features.Sharing;
using Nokia.Music.Features.Types.Dialog;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Navigation;
using Nokia.Music.Private;
using Nokia.Music.Private.Types;
using Nokia.Music.Strings;
using Nokia.Music.Types;
using Nokia.Music.ViewModels;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using PS = Nokia.Music.Private.Commands;


namespace Nokia.Music
{
    public class PlayerMenuViewModel : BaseViewModel
    {
        #region fields

        private readonly IPlayerProcess _player;
        private readonly ISharingLinkModel _sharingLinkModel;
        private readonly IAccount _account;
        private readonly IErrorDisplayer _errorDisplayer;
        private readonly IMixShareAnalyticsCollector _analytics;
        private readonly IAlcPurchaseModel _alcPurchaseModel;
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly ICurrentStoreConfiguration _storeConfiguration;

        /// <summary>
        /// Backing field for the bound title; it stays null until the first resume computes it.
        /// </summary>
        private string _highQualityMenuItemTitle;

        #endregion

        #region Properties

        public IShareEnabledModel ShareEnabled { get; private set; }
        public IShareMix ShareModel { get; private set; }

        #endregion

        #region Lifecycle Overrides

        /// <summary>
        /// Only stores the injected services; the player-details subscription is made later, in
        /// ResumeHookAsync.
        /// </summary>
        public PlayerMenuViewModel(IPlayerProcess player, 
                                   ISharingLinkModel sharingLinkModel, 
                                   IAccount account, 
                                   IShareMix shareMixModel, 
                                   IShareEnabledModel shareEnabled, 
                                   IAlcPurchaseModel alcPurchaseModel,
                                   IInitiatePlayback initiatePlayback,
                                   IErrorDisplayer errorDisplayer,
                                   IMixShareAnalyticsCollector analytics,
                                   ICurrentStoreConfiguration storeConfiguration)
        {
            ShareModel = shareMixModel;
            ShareEnabled = shareEnabled;
            _alcPurchaseModel = alcPurchaseModel;
            _initiatePlayback = initiatePlayback;
            _player = player;
            _sharingLinkModel = sharingLinkModel;
            _account = account;
            _errorDisplayer = errorDisplayer;
            _analytics = analytics;
            _storeConfiguration = storeConfiguration;
        }

        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Each resume adds one handler, and the direct call that follows fills in the title at
            // once rather than waiting for the next change.
            PlayerDetails.Changed += OnPlayerDetailsChanged;
            OnPlayerDetailsChanged(PlayerDetails);
            return base.ResumeHookAsync(suppressNavigation);
        }
        public override void PauseHook()
        {
            // Removes the handler added on resume; if a resume had no matching pause, later
            // changes would rebuild the title more than once.
            PlayerDetails.Changed -= OnPlayerDetailsChanged;
            base.PauseHook();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read builds a new AsyncCommand, so a binding gets a fresh instance every time it
        /// reads the property.
        /// </summary>
        public IAsyncMusicCommand ShareMixCommand
        {
            get
            {
                return new AsyncCommand(DoShareMixCommandAsync);
            }
        }

        public IAsyncMusicCommand PurchaseTrackCommand
        {
            get
            {
                return new AsyncCommand(GetAlcPurchaseLinkAsync);
            }
        }


        public IAsyncMusicCommand OfflineMixCommand
        {
            get
            {
                return new AsyncCommand(DoOfflineMixCommandAsync);
            }
        }

        #endregion

        #region Bindable properties


        /// <summary>
        /// Read straight from the purchase model on every get; this class raises no change
        /// notification for it.
        /// </summary>
        public bool ShouldShowAlcPurchaseLink
        {
            get
            {
                return _alcPurchaseModel.AlcPurchaseAvailable;
            }
        }

        public bool ShouldShowHighQualityAudioButton
        {
            get
            {
                return _storeConfiguration.IsHighQualityAudioEnabled;
            }
        }

        public string HighQualityMenuItemTitle
        {
            get { return _highQualityMenuItemTitle; }
            set { SetProperty(ref _highQualityMenuItemTitle, value, "HighQualityMenuItemTitle"); }
        }

        #endregion

        #region Private methods

        private async Task DoShareMixCommandAsync()
        {
            // The cast yields null when the current playable is not a RadioPlayable; as in the
            // offline command, nothing is shared then.
            var radio = _player.CurrentPlayable as RadioPlayable;
            if (radio == null)
            {
                return;
            }
            var mix = radio.ToMix();
            // The song id is taken before the await, so the link names the song that was playing
            // when the command ran.
            var currentSongId = _player.PlayerDetails.SongId;

            var sharingLink = await _sharingLinkModel.GetSharingLinkUrlAsync(_account.Id, mix.Seeds, currentSongId);

            // A null link is shown as a not-connected error with code "SMM2", and both analytics
            // and sharing are skipped.
            if (sharingLink == null)
            {
                _errorDisplayer.ShowGarvaToError(ErrorState.NotConnected, "SMM2");
                return;
            }

            // Only the value of the link's "s" query parameter goes to analytics.
            _analytics.Submit(sharingLink.GetQueryString("s"), null);

            // The playlist name is read after the await and may reflect whatever is playing by
            // then.
            ShareModel.ShareUrl(sharingLink, _player.PlayerDetails.PlaylistName);
        }

        private async Task GetAlcPurchaseLinkAsync()
        {
            // Uses the inherited PlayerDetails, whereas the share command reads
            // _player.PlayerDetails.
            var productStoreLinks = await _alcPurchaseModel.GetTrackLinkAsync(PlayerDetails.SongId);

            // A null or empty result does nothing at all; no error is shown.
            if (productStoreLinks != null && productStoreLinks.Any())
            {
                NavigationAnalyticsCollector.RegisterControl(NavigationControl.TrackCartBuy);
                NavigationAnalyticsCollector.RegisterEndPoint();

                var webBrowserTask = Mvx.Resolve<IMvxWebBrowserTask>();
                // The Any check above ensures FirstOrDefault returns a link, and only the first
                // link's Href is opened.
                webBrowserTask.ShowWebPage(productStoreLinks.FirstOrDefault().Href);
            }
        }

        private async Task DoOfflineMixCommandAsync()
        {
            // Reads PlayerModel.CurrentPlayable rather than _player, unlike the share command.
            var radio = PlayerModel.CurrentPlayable as RadioPlayable;

            if (radio != null)
            {
                var mix = radio.ToMix();

                // Analytics are recorded only after OfflineMix completes, so a thrown exception
                // leaves nothing registered.
                await _initiatePlayback.OfflineMix(mix);

                NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlayerMixOffline);

                DownloadAnalyticsCollector.RegisterDownload(mix, NavigationAnalyticsCollector.CurrentNavigationAnalytics());
            }
        }

        private void OnPlayerDetailsChanged(IPlayerDetails details)
        {
            // Appends the on or off suffix to the base title: High quality gives the "On" text,
            // and every other quality gives "Off".
            HighQualityMenuItemTitle = Strings.Translation.C_PlayerKebabHighQuality +
                (details.Quality == PS.SoundQuality.High
                    ? Strings.Translation.C_PlayerKebabHighQualityOn
                    : Strings.Translation.C_PlayerKebabHighQualityOff);
        }    

        #endregion
    }
}
