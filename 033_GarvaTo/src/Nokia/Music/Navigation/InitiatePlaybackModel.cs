namespace Nokia.Music.Navigation
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Cirrious.MvvmCross.ViewModels;
    using Features.Account;
    using Features.ClientSpecific;
    using Features.Environment;
    using Features.Errors;
    using Features.Extensions;
    using Features.Offline;
    using Features.Playables;
    using Features.Player;
    using Features.Types.Dialog;
    using Features.UserHistory.Schema;
    using Nokia.Music.Strings;
    using Nokia.Music.Types;
    using Nokia.Music.ViewModels.FTU;
    using Nokia.Music.ViewModels.Player;
    using Nokia.Music.ViewModels.Radio;
    using ErrorState = Features.Player.ErrorState;
    using Nokia.Music.Features.Account.Taste;
    using Nokia.Music.Private.Settings;

    /// <summary>
    /// Model containing threads to take a specified channel (as a Mix or Station) and play it offline.
    /// </summary>
    public partial class InitiatePlaybackModel : MvxNavigatingObject, IInitiatePlayback
    {
        /// <summary>
        /// The account helper.
        /// </summary>
        private readonly IAccount _account;

        /// <summary>
        /// The current store config interface.
        /// </summary>
        private readonly ICurrentStoreConfiguration _config;

        /// <summary>
        /// The current device details interface.
        /// </summary>
        private readonly IDeviceDetails _deviceDetails;

        /// <summary>
        /// The error displayer.
        /// </summary>
        private readonly IErrorDisplayer _errorDisplayer;

        /// <summary>
        /// The offline mixes model.
        /// </summary>
        private readonly IOfflineMixesModel _offlineMixes;

        /// <summary>
        /// The player.
        /// </summary>
        private readonly IPlayer _player;

        /// <summary>
        /// The Taste profile data.
        /// </summary>
        private readonly ITasteProfile _tasteProfile;

        /// <summary>
        /// Whether a profile is currently being loaded.
        /// </summary>
        private bool _profileLoading;

        /// <summary>
        /// Initializes a new instance of the <see cref="InitiatePlaybackModel" /> class.
        /// </summary>
        /// <param name="offlineMixes">The offline mixes.</param>
        /// <param name="errorDisplayer">The error Displayer.</param>
        /// <param name="deviceDetails">The Device details.</param>
        /// <param name="player">The Player.</param>
        /// <param name="account">The Account helper.</param>
        /// <param name="config">The configuration of the current store.</param>
        /// <param name="tasteProfile">The taste profile data.</param>
        public InitiatePlaybackModel(
            IOfflineMixesModel offlineMixes,
            IErrorDisplayer errorDisplayer,
            IDeviceDetails deviceDetails,
            IPlayer player,
            IAccount account,
            ICurrentStoreConfiguration config,
            ITasteProfile tasteProfile)
        {
            // All dependencies are stored unchecked; a null one fails only when first used.
            _offlineMixes = offlineMixes;
            _errorDisplayer = errorDisplayer;
            _deviceDetails = deviceDetails;
            _player = player;
            _account = account;
            _config = config;
            _tasteProfile = tasteProfile;
        }

        /// <summary>
        /// Event raised when the loading status changes.
        /// </summary>
        public event System.EventHandler<EventArgs> ProfileLoadingStateChanged;

        /// <summary>
        /// Gets a value indicating whether loading profile.
        /// </summary>
        public bool ProfileLoading
        {
            get
            {
                // Always reports false; _profileLoading and ProfileLoadingStateChanged are not
                // consulted here.
                return false;
            }
        }
        

        /// <summary>
        /// Takes the Mix and plays it.
        /// </summary>
        /// <param name="mix">The mix to play.</param>
        /// <param name="onSuccess">Something to execute if successful.</param>
        /// <returns>The async task.</returns>
        public async Task PlayMix(Mix mix, Action onSuccess = null)
        {
            // If the mix is offline then just play it, otherwise perform the relevant action
            if (mix.IsOffline)
            {
                // Expiry is checked before playing. An expired mix is not played; the listener is
                // offered a refresh instead. Cancel does nothing, and the mix stays unplayed
                // either way.
                if (_offlineMixes.HasExpired(mix))
                {
                    // Show refresh required dialog
                    _errorDisplayer.ShowDialog(
                        new MessageBoxInfo
                        {
                            MessageTitle = Translation.C_OfflineRefreshRequiredTitle,
                            MessageBody = new[] { Translation.C_OfflineRefreshRequiredBody },
                            PositiveButtonLabel = Translation.C_RefreshButton,
                            NegativeButtonLabel = Translation.C_CancelButton,
                            PositiveButtonAction = _ => _offlineMixes.RefreshMix(mix),
                            NegativeButtonAction = _ => { },
                            SubPageName = NavigationSubPage.AddMix,
                            PositiveNavigationControl = NavigationControl.AddMixScreenDeleteAndReaddOk,
                            NegativeNavigationControl = NavigationControl.AddMixScreenDeleteAndReaddCancel
                        });
                    // Returns without awaiting the refresh; the dialog's positive action starts it
                    // later.
                    return;
                }

                // Will not play an expired offline mix reaching here
                await this.DoPlayMix(mix, onSuccess);
            }
            else
            {
                // Only online mixes need the network. An offline mix skips this check so it can
                // play with no connection.
                if (!_deviceDetails.IsNetworkAvailable)
                {
                    // The error callback does nothing, so the listener stays on the current
                    // screen.
                    _errorDisplayer.ShowGarvaToError(ErrorState.NotConnected, "IPM4", _ => { }, false);
                    return;
                }

                await this.DoPlayMix(mix, onSuccess);
            }
        }

        /// <summary>
        /// Converts the provided mix into a playable and starts playing it.
        /// </summary>
        /// <param name="mix">The mix to play.</param>
        /// <param name="onSuccess">Something to execute if successful.</param>
        /// <returns>The task.</returns>
        private async Task DoPlayMix(Mix mix, Action onSuccess = null)
        {
            // The player name is captured from the playable so the default player page is opened
            // for this same playable.
            var playable = mix.ToPlayable();
            var navigationParameters = new Dictionary<string, string>
            {
                { "Player", playable.Name }
            };

            // A caller-supplied onSuccess replaces navigation to the player entirely; it must
            // navigate itself if a player page is wanted.
            if (onSuccess == null)
            {
                onSuccess = () => this.ShowViewModel<PlayerViewModel>(navigationParameters);
            }

            // Runs before playback starts, so the player page opens while playback is still
            // starting and also opens if Start later fails.
            onSuccess();
            await _player.Start(playable);
        }
    }
}
