namespace Nokia.Music.Navigation
{
    using System;
    using System.Threading.Tasks;
    using Features.Account;
    using Features.Extensions;
    using Features.Player;
    using Features.Types.Dialog;
    using Nokia.Music.Types;
    using Nokia.Music.ViewModels;
    using Nokia.Music.ViewModels.FTU;

    /// <summary>
    /// Model containing threads to take a specified channel (as a Mix or Station) and play it offline.
    /// </summary>
    public partial class InitiatePlaybackModel
    {
        /// <summary>
        /// Creates a play me mix.
        /// </summary>
        /// <returns>A mix of Playme.</returns>
        private Mix NewPlaymeMix()
        {
            // Seeded only with the signed-in user's id, so it must be built after sign-in has
            // succeeded.
            return new Mix
            {
                Name = Strings.Translation.C_PlayMeButton,
                Seeds = new SeedCollection(Seed.FromUserId(_account.Id))
            };
        }

        /// <summary>
        /// Performs the specified play me action for a mix if possible, on failure calls the error action.
        /// If no error action is specified the main container is shown.
        /// </summary>
        /// <param name="playMeIsPossibleAction">Action that being performed, if play me is possible.</param>
        /// <param name="errorAction">On error action to perform.</param>
        /// <returns>The async task.</returns>
        private async Task PerformPlayMeActionIfPossibleAsync(Func<Task> playMeIsPossibleAction, Action<MessageBoxResult> errorAction)
        {
            // Sign-in state is resolved first, since both the taste profile check and the Play Me
            // seed depend on the account.
            var authResult = await _account.ToStateAsync(AccountStateRequirement.Anonymous);

            // The fallback shows the main container when the caller gives no error action. It is
            // used only for a failed sign-in.
            var action = errorAction ?? (result => this.ShowViewModel<MainContainerViewModel>());

            // Otherwise Play the mix...
            if (authResult.Status == AuthStatus.Ok)
            {
                // A signed-in user with no taste profile is sent to genre selection instead. The
                // requested action is dropped, not queued, so the user must start Play Me again
                // afterwards.
                if (_tasteProfile.HasProfile == false)
                {
                    // If we don't have enough information, display the genre selection page
                    this.ShowViewModel<GenreSelectionViewModel>();
                }
                else
                {
                    await playMeIsPossibleAction();
                }
            }
            else
            {
                // Any status other than Success is reported, and the chosen error action runs from
                // the dialog.
                _errorDisplayer.ShowGarvaToError(authResult, "IPM4", action, false);
            }
        }
    }
}
