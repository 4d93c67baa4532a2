namespace Nokia.Music.Navigation
{
    using System;
    using System.Threading.Tasks;
    using Nokia.Music.Features.Extensions;
    using Nokia.Music.Features.Types.Dialog;
    using Nokia.Music.Strings;
    using Nokia.Music.Types;
    using Nokia.Music.ViewModels;
    using Nokia.Music.ViewModels.FTU;
    using Nokia.Music.ViewModels.Radio;

    /// <summary>
    /// Model containing threads to take a specified channel (as a Mix or Station) and play it offline.
    /// </summary>
    public partial class InitiatePlaybackModel
    {
        /// <summary>
        /// Takes the Mix offline and shows the offline mixes.
        /// </summary>
        /// <param name="mix">The mix to save.</param>
        /// <returns>The task.</returns>
        public async Task OfflineMix(Mix mix)
        {
            // Declared outside the branches but assigned and used only in the last one, where the
            // offline work is started.
            Func<Task<Features.Offline.OfflineResult>> takeOffline;

            // A mix already held offline is not saved twice; the listener is taken straight to the
            // offline mixes instead. Equivalence, not reference equality, decides the match.
            if (_offlineMixes.OfflineMixes.AnySafe(x => x.Mix.IsEquivalent(mix)))
            {
                this.ShowViewModel<OfflineRadioViewModel>();
            }
            else if (_offlineMixes.HasReachedOfflineLimit)
            {
                // At the limit nothing is saved; the dialog names the store's offline station
                // limit, and confirming it still opens the offline mixes.
                _errorDisplayer.ShowDialog(
                    new MessageBoxInfo
                    {
                        MessageTitle = Translation.C_OfflineLimitReachedTitle,
                        MessageBody = new[] { string.Format(Translation.C_OfflineLimitReachedBody, _config.OfflineStationLimit) },
                        PositiveButtonLabel = Translation.C_OkButton,
                        PositiveButtonAction = result => this.ShowViewModel<OfflineRadioViewModel>(),
                        SubPageName = Features.UserHistory.Schema.NavigationSubPage.OfflineMixes,
                        PositiveNavigationControl = Features.UserHistory.Schema.NavigationControl.AddMixScreenLimitReachedOk
                    });
            }
            else
            {
                takeOffline = async () => await _offlineMixes.TakeMixOffline(mix);

                // The save is started on the thread pool before navigating, so the offline mixes
                // screen opens at once rather than after the save completes. ConfigureAwait(false)
                // means the code after the await may resume off the calling context.
                var result = Task.Run(takeOffline).ConfigureAwait(false);

                // Navigation happens while the save is still running, so the offline screen may
                // first show the list without this mix.
                this.ShowViewModel<OfflineRadioViewModel>();

                // Awaited last so a failure from the save still reaches the caller of this method.
                await result;
            }
        }

        /// <summary>
        /// Handles the required behaviour for a Play Me action, on an error the specified action to perform will be used (or the default action if not specified).
        /// </summary>
        /// <param name="onErrorAction">On error action to perform.</param>
        /// <returns>The task.</returns>
        public Task OfflinePlayMe(Action<MessageBoxResult> onErrorAction)
        {
            // Offline variant: after the sign-in and taste profile checks, the Play Me mix goes
            // through the take-offline steps, including the duplicate and limit checks.
            return this.PerformPlayMeActionIfPossibleAsync(this.PlayMeOnOfflineAction, onErrorAction);
        }

        /// <summary>
        /// Handles the required behaviour for a Play Me action, on an error the specified action to perform will be used (or the default action if not specified).
        /// </summary>
        /// <param name="onErrorAction">On error action to perform.</param>
        /// <returns>The task.</returns>
        public Task PlayMe(Action<MessageBoxResult> onErrorAction)
        {
            // Online variant: after the same checks, the Play Me mix is played straight away.
            return this.PerformPlayMeActionIfPossibleAsync(this.PlayMeOnlineAction, onErrorAction);
        }

        /// <summary>
        /// Play Me, just plays the Play Me mix.
        /// </summary>
        /// <returns>The task.</returns>
        private Task PlayMeOnlineAction()
        {
            return this.PlayMix(this.NewPlaymeMix());
        }

        /// <summary>
        /// Play Me offline going to the take mix steps.
        /// </summary>
        /// <returns>The task.</returns>
        private Task PlayMeOnOfflineAction()
        {
            // A fresh Play Me mix is built on each call, so the duplicate check compares by
            // equivalence to a mix saved earlier.
            return this.OfflineMix(this.NewPlaymeMix());
        }
    }
}
