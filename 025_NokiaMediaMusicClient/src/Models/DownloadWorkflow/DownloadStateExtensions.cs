namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    using System;

    /// <summary>
    ///     Exposes bitwise checking of the <see cref="DownloadState" /> enum as an extension method on the enum.
    ///     This is explicitly done to avoid a bitflagged collection DownloadState enum requiring [Flags] that would effect
    ///     serialisation.
    /// </summary>
    /// <remarks>
    ///     The consequences of Bitwise flags are not yet clear: http://stackoverflow.com/q/5033172/232701
    /// </remarks>
    /// <example>I.e. (*REFATOR*) this:
    /// <code>
    ///     private bool IsDownloadStateWhichWillProcess(DownloadState state)
    ///     {
    ///         return ((state & DownloadState.DownloadWillProcess) == DownloadState.DownloadWillProcess);
    ///     }
    ///     </code>
    /// <para>Gets rid of the IsDownloadStateWhichWillProcess method thus:</para>
    /// <para>
    ///     private bool IsDownloadStateWhichWillProcess(DownloadState state)
    ///     {
    ///         return state.IsDownloadStateWhichWillProcess()
    ///     }
    ///     </para>
    /// </example>
    public static class DownloadStateExtensions
    {
        /// <summary>
        ///     Determines whether the specified state is a download state.
        /// </summary>
        /// <param name="state">State of the download.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="DownloadState" /> is a download state;
        ///     otherwise, <c>false</c>.
        /// </returns>
        public static bool IsADownloadState(this DownloadState state)
        {
            // Each Is* check tests that every bit of its mask is set. State values built from
            // several bits can therefore match more than one category.
            return HasFlag(state, DownloadStateGroupingBitflags.Download);
        }

        /// <summary>
        /// Determines whether the [is a download state that will process] this state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        ///     <c>true</c> if the specified state will process; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsADownloadStateThatWillProcess(this DownloadState state)
        {
            return HasFlag(state, DownloadStateGroupingBitflags.DownloadProcessable);
        }

        /// <summary>
        ///     Determines whether the specified state is a state waiting for WiFi or external power.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        ///     <c>true</c> if the specified state is a download waiting state; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsADownloadWaitingState(this DownloadState state)
        {
            // Compares exact values rather than a mask, so only these three states count as
            // waiting.
            return state.IsWaitingForExternalPower() || (state == DownloadState.DownloadWaitingForWiFi);
        }

        /// <summary>
        /// Determines whether the [is a payment in progress state] [the specified state].
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        /// <c>true</c> if the [is a payment in progress state] [the specified state]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAPaymentInProgressState(this DownloadState state)
        {
            return state.IsAPaymentState() && state.IsInProgresState();
        }

        /// <summary>
        /// Determines whether [is a payment state] [the specified state].
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        /// <c>true</c> if [is a payment state] [the specified state]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAPaymentState(this DownloadState state)
        {
            // Payment bit, 2048.
            return HasFlag(state, DownloadStateGroupingBitflags.Payment);
        }

        /// <summary>
        ///     Determines whether [is a pending state].
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        /// <c>true</c> if [is a pending state] [the specified state]; otherwise, <c>false</c>. 
        /// </returns>
        public static bool IsAPendingState(this DownloadState state)
        {
            return HasFlag(state, DownloadStateGroupingBitflags.Pending);
        }

        /// <summary>
        ///     Determines whether the specified state is a zune state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        ///     <c>true</c> if the specified state is a zune state; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAZuneState(this DownloadState state)
        {
            return HasFlag(state, DownloadStateGroupingBitflags.Zune);
        }

        /// <summary>
        ///     Determines whether [is an artwork state].
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        ///     <c>true</c> if [is an artwork state] [the specified state]; otherwise, <c>false</c>. 
        /// </returns>
        public static bool IsAnArtworkState(this DownloadState state)
        {
            return HasFlag(state, DownloadStateGroupingBitflags.Artwork);
        }

        /// <summary>
        ///     Determines whether the specified download state is a cancelled state.
        /// </summary>
        /// <param name="state">State of the download.</param>
        /// <returns>
        ///     <c>true</c> if [is state which is a user cancel operation]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCancelledState(this DownloadState state)
        {
            // Cancelled means the failure-or-cancelled bit (512) is set and the failure bit (256)
            // is not. Every failure state must carry both bits.
            return state.IsFailureOrCancelledState() && !state.IsFailureState();
        }

        /// <summary>
        ///     Determines whether the specified download state is one where a successful download of media can't be guaranteed
        ///     even though some actions may have been attempted or partially completed.
        /// </summary>
        /// <param name="state">State of the download.</param>
        /// <returns>
        ///     <c>true</c> if [is state which won't resume]; otherwise, <c>false</c>
        /// </returns>
        public static bool IsDownloadStateWhichWontResume(this DownloadState state)
        {
            return HasFlag(state, DownloadStateGroupingBitflags.DownloadUnresumable);
        }

        /// <summary>
        ///     Determines whether the specified download state is a failure or cancelled state.
        /// </summary>
        /// <param name="state">State of the download.</param>
        /// <returns>
        ///     A value indicating whether the specified download state is a failure or cancelled state.
        /// </returns>
        public static bool IsFailureOrCancelledState(this DownloadState state)
        {
            return HasFlag(state, DownloadStateGroupingBitflags.FailureOrCancelled);
        }

        /// <summary>
        ///     Determines whether the specified download state is a failure state.
        /// </summary>
        /// <param name="state">State of the download.</param>
        /// <returns>
        ///     <c>true</c> if [is state which is a failure]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsFailureState(this DownloadState state)
        {
            return HasFlag(state, DownloadStateGroupingBitflags.Failure);
        }

        /// <summary>
        ///     Determines whether [is in progres state].
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        ///     <c>true</c> if [is in progres state] [the specified state]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsInProgresState(this DownloadState state)
        {
            return HasFlag(state, DownloadStateGroupingBitflags.InProgress);
        }

        /// <summary>
        ///     Determines whether the retry is allowed by the specified permitted state.
        /// </summary>
        /// <param name="state">State of the download.</param>
        /// <param name="onExternalPower">Value indicating whether the device is on externaly power.</param>
        /// <returns>
        ///     <c>true</c> if [is retry allowed by] [the specified state]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsRetryAllowed(this DownloadState state, bool onExternalPower)
        {
            // Failed or cancelled states may retry, except payment states and DownloadError
            // itself. Other error states such as DownloadHttpError may still retry.
            if (state.IsFailureOrCancelledState() && !state.IsAPaymentState() && state != DownloadState.DownloadError)
            {
                return true;
            }

            // A download waiting for power may retry only while the device is on external power. A
            // download waiting for WiFi may always retry, since the service enforces the WiFi
            // condition itself.
            if (state.IsWaitingForExternalPower() && onExternalPower)
            {
                return true;
            }

            if (state == DownloadState.DownloadWaitingForWiFi)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Determines whether in a suppress remove state.
        /// </summary>
        /// <param name="state">State of the download.</param>
        /// <returns>
        ///     <c>true</c> if [is suppress remove state] [the specified state]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSuppressRemoveState(this DownloadState state)
        {
            return HasFlag(state, DownloadStateGroupingBitflags.SuppressRemove);
        }

        /// <summary>
        ///     Determines whether [is to be removed] this <paramref name="state" />.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        ///     <c>true</c> if [is to be removed]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsToBeRemoved(this DownloadState state)
        {
            return HasFlag(state, DownloadStateGroupingBitflags.ToBeRemoved);
        }

        /// <summary>
        ///     Determines whether this instance is waiting for external power.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        ///     <c>true</c> if the specified state is external power state; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsWaitingForExternalPower(this DownloadState state)
        {
            // The battery saver variant is handled the same way as plain waiting for power.
            return (state == DownloadState.DownloadWaitingForExternalPower) ||
                   (state == DownloadState.DownloadWaitingForExternalPowerDueToBatterySaverMode);
        }

        /// <summary>
        /// Gets the state of the download manager a state must be provided.
        /// This one makes sense, we need the state so we can provide the correct state back.
        /// </summary>
        /// <param name="downloadState">The download state.</param>
        /// <param name="completionType">The completion type.</param>
        /// <returns>
        /// the correct download state relevant to the item.
        /// </returns>
        public static string GetDownloadManagerStateText(this DownloadState downloadState, DownloadCompletionType completionType)
        {
            switch (downloadState)
            {
                // States that are not listed, including Downloading, give an empty string.
                // Complete throws for any completion type other than InMyMusic or InOfflineRadio.
                case DownloadState.Complete:
                    return completionType.CompletionString();
                case DownloadState.DownloadFinished:
                    return Translations.Resource.DownloadStateFinished;
                case DownloadState.DownloadPaused:
                    return Translations.Resource.DownloadStatePaused;
                case DownloadState.DownloadError:
                    return Translations.Resource.DownloadStateError;
                case DownloadState.DownloadHttpError:
                    return Translations.Resource.DownloadStateHttpError;
                case DownloadState.DownloadPending:
                    return Translations.Resource.DownloadStatePending;
                case DownloadState.DownloadResuming:
                    return Translations.Resource.DownloadStateResuming;
                case DownloadState.DownloadWaitingForWiFi:
                    return Translations.Resource.DownloadStateWaitingForWiFi;
                case DownloadState.DownloadWaitingForExternalPower:
                case DownloadState.DownloadWaitingForExternalPowerDueToBatterySaverMode:
                    return Translations.Resource.DownloadStateWaitingForExternalPower;
                case DownloadState.PaymentFailed:
                case DownloadState.PaymentNotAuthorised:
                    return Translations.Resource.DownloadStatePaymentFailedTrack;
                case DownloadState.ArtworkPending:
                case DownloadState.ArtworkComplete:
                case DownloadState.ZunePending:
                    return Translations.Resource.DownloadStateZunePending;
                case DownloadState.ZuneIsSyncing:
                    return Translations.Resource.DownloadStateZuneSyncing;
                case DownloadState.ZuneAddFailed:
                    return Translations.Resource.DownloadStateZuneFailed;
            }

            return string.Empty;
        }

        /// <summary>
        /// Translates the <see cref="DownloadState"/> to user text (aka the state that you will see under the timeline image if the player state is in "Preview Mode").
        /// Goes on to use string format to be able to put a percentage in there.
        /// </summary>
        /// <param name="downloadState">State of the download.</param>
        /// <param name="completionType">Type of the completion.</param>
        /// <param name="progressFraction">The progress fraction.</param>
        /// <returns>
        /// String that will appear in the UI for the <see cref="DownloadState"/> in context.
        /// </returns>
        public static string ToUserString(
            this DownloadState downloadState, DownloadCompletionType completionType, float progressFraction = 0)
        {
            // Unlike the download manager text, this method also covers Downloading and
            // PaymentInProgress.
            switch (downloadState)
            {
                case DownloadState.Complete:
                    return completionType.CompletionString();
                case DownloadState.Downloading:
                    // The percentage is rounded up, so 0.004 shows 1 and any partial progress
                    // never reads 0. The resource string must contain a {0} placeholder.
                    return string.Format(
                        Translations.Resource.DownloadStateDownloading, Math.Ceiling(progressFraction * 100));
                case DownloadState.DownloadFinished:
                    return Translations.Resource.DownloadStateFinished;
                case DownloadState.DownloadPaused:
                    return Translations.Resource.DownloadStatePaused;
                case DownloadState.DownloadError:
                    return Translations.Resource.DownloadStateError;
                case DownloadState.DownloadHttpError:
                    return Translations.Resource.DownloadStateHttpError;
                case DownloadState.PaymentInProgress:
                case DownloadState.DownloadPending:
                    return Translations.Resource.DownloadStatePending;
                case DownloadState.DownloadResuming:
                    return Translations.Resource.DownloadStateResuming;
                case DownloadState.DownloadWaitingForWiFi:
                    return Translations.Resource.DownloadStateWaitingForWiFi;
                case DownloadState.DownloadWaitingForExternalPower:
                case DownloadState.DownloadWaitingForExternalPowerDueToBatterySaverMode:
                    return Translations.Resource.DownloadStateWaitingForExternalPower;
                case DownloadState.PaymentFailed:
                case DownloadState.PaymentNotAuthorised:
                    return Translations.Resource.DownloadStatePaymentFailedTrack;
                case DownloadState.ArtworkPending:
                case DownloadState.ArtworkComplete:
                case DownloadState.ZunePending:
                    return Translations.Resource.DownloadStateZunePending;
                case DownloadState.ZuneIsSyncing:
                    return Translations.Resource.DownloadStateZuneSyncing;
                case DownloadState.ZuneAddFailed:
                    return Translations.Resource.DownloadStateZuneFailed;
            }

            return string.Empty;
        }

        /// <summary>
        /// Completions the string.
        /// </summary>
        /// <param name="completionType">Type of the completion.</param>
        /// <returns>
        ///     The correct localised language message for the <see cref="DownloadCompletionType" />.
        /// </returns>
        /// <exception cref="System.InvalidOperationException"></exception>
        private static string CompletionString(this DownloadCompletionType completionType)
        {
            switch (completionType)
            {
                case DownloadCompletionType.InMyMusic:
                    return Translations.Resource.DownloadStateInLibrary;
                case DownloadCompletionType.InOfflineRadio:
                    return Translations.Resource.DownloadStateInLibraryOfflineRadio;
            }

            // A completion type that is not handled would show no text, so it fails loudly
            // instead.
            string exceptionMessage = string.Format("Unknown DownloadCompletionType: {0}", completionType);
            throw new InvalidOperationException(exceptionMessage);
        }

        /// <summary>
        ///     Gets the text for message box pop up.
        /// </summary>
        /// <param name="state">State of the download.</param>
        /// <param name="completionType">Type of the completion.</param>
        /// <returns>
        ///     Text to display in the messagebox that shows after a
        ///     download is removed or
        ///     but paused or
        ///     is errored out
        ///     or been completed.
        /// </returns>
        public static string GetMessageBoxPopupTextForDownloadState(
            this DownloadState state, DownloadCompletionType completionType)
        {
            // Every completion type other than InMyMusic gets the radio texts.
            switch (completionType)
            {
                case DownloadCompletionType.InMyMusic:
                    return GetMessageBoxPopupTextForSongDownloadState(state);
                default:
                    return GetMessageBoxPopupTextForRadioDownloadState(state);
            }
        }

        /// <summary>
        ///     Gets the message box pop up text for radio download state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <remarks>
        ///     If the text needs to be the same on remove and on status only the download state has to changed which affected the
        ///     usages of this method and its siblings which was caused by making the code more readable in some occasions
        /// </remarks>
        /// <returns>String value corresponding to the <see cref="DownloadState" /> in context.</returns>
        private static string GetMessageBoxPopupTextForRadioDownloadState(DownloadState state)
        {
            // Radio has no artwork or Zune cases, so those states return null here, unlike for
            // songs.
            switch (state)
            {
                case DownloadState.NotStarted:
                case DownloadState.DownloadResuming:
                case DownloadState.DownloadPending:
                    return Translations.Resource.DownloadManagerItemMessagePendingRadio;

                // DownloadFinished shows the downloading text. Further steps still follow it, and
                // only Complete shows the finished message.
                case DownloadState.DownloadFinished:
                    return Translations.Resource.DownloadManagerItemMessageDownloading;

                case DownloadState.Complete:
                    return Translations.Resource.DownloadManagerItemMessageFinishedRadio;

                case DownloadState.DownloadPaused:
                    return Translations.Resource.DownloadManagerItemMessagePaused;

                case DownloadState.DownloadWaitingForExternalPowerDueToBatterySaverMode:
                case DownloadState.DownloadWaitingForExternalPower:
                    return Translations.Resource.DownloadManagerItemMessageWaitingForExternalPowerRadio;

                case DownloadState.DownloadWaitingForWiFi:
                    return Translations.Resource.DownloadManagerItemMessageWaitingForWiFiRadio;

                case DownloadState.Downloading:
                    return Translations.Resource.DownloadManagerItemMessageDownloading;

                case DownloadState.DownloadError:
                case DownloadState.DownloadHttpError:
                    return Translations.Resource.DownloadManagerItemMessageErrorsRadio;
            }

            // States that are not listed give null rather than an empty string, so callers must
            // check for null.
            return null;
        }

        /// <summary>
        /// Gets the message box pop up text for song download state.
        /// If the text needs to be the same on remove and on status
        ///    only the download state has to changed which affected the usages
        ///    of this method and its siblings which was caused by making the
        ///    code more readable in some occasions
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        /// the correct message based upon the <see cref="DownloadState" />.
        /// </returns>
        private static string GetMessageBoxPopupTextForSongDownloadState(DownloadState state)
        {
            switch (state)
            {
                case DownloadState.NotStarted:
                case DownloadState.DownloadResuming:
                case DownloadState.DownloadPending:
                    return Translations.Resource.DownloadManagerItemMessagePending;
                case DownloadState.DownloadFinished:
                    return Translations.Resource.DownloadManagerItemMessageDownloading;
                case DownloadState.Complete:
                    return Translations.Resource.DownloadManagerItemMessageFinished;
                case DownloadState.DownloadPaused:
                    return Translations.Resource.DownloadManagerItemMessagePaused;
                case DownloadState.DownloadWaitingForExternalPowerDueToBatterySaverMode:
                case DownloadState.DownloadWaitingForExternalPower:
                    return Translations.Resource.DownloadManagerItemMessageWaitingForExternalPower;
                case DownloadState.DownloadWaitingForWiFi:
                    return Translations.Resource.DownloadManagerItemMessageWaitingForWiFi;
                case DownloadState.Downloading:
                    return Translations.Resource.DownloadManagerItemMessageDownloading;
                case DownloadState.DownloadError:
                case DownloadState.DownloadHttpError:
                    return Translations.Resource.DownloadManagerItemMessageErrors;
                case DownloadState.ArtworkPending:
                case DownloadState.ArtworkComplete:
                case DownloadState.ZunePending:
                    return Translations.Resource.DownloadManagerItemMessageZunePending;
                case DownloadState.ZuneIsSyncing:
                    return Translations.Resource.DownloadManagerItemMessageZuneSyncing;
                case DownloadState.ZuneAddFailed:
                    return Translations.Resource.DownloadManagerItemMessageZuneFailed;
            }

            return null;
        }

        /// <summary>
        ///     Determines whether [has the specified flag] [the bitwise source in context]; the value can be enumerables as well
        ///     as bitwise flags defined as a constant value.
        /// </summary>
        /// <param name="state">The state to check for the flags</param>
        /// <param name="flag">The flag.</param>
        /// <returns>
        ///     <c>true</c>
        ///     if [has the specified flag] [the specified bits]; otherwise, <c>false</c>.
        /// </returns>
        private static bool HasFlag(DownloadState state, int flag)
        {
            // Every bit of flag must be set, not just any one of them. The cast takes raw values
            // so that no [Flags] attribute is needed on the enum.
            return (state & (DownloadState)flag) == (DownloadState)flag;
        }
    }
}
