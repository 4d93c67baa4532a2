/*
 * Turns a shareable item into an email, an SMS or a web post through phone tasks, and keeps that
 * item across app deactivation by saving it under a fixed name. Each command handler passes a
 * build function and a share callback to DoShare. DoShare shows the loading flag while building,
 * logs the item's user event in the background, and then either reports an API error or runs the
 * callback and notifies the net promoter score model. The injected application state wires
 * Deactivated to save the item and Closing to delete the saved copy. RestoreFromTombstoneState
 * reads the copy back at startup and then deletes it.
 */
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.NetPromoterScore;
using Nokia.Media.MusicClient.Models.Share;
using Nokia.Media.AudioAgent.Core.Models.UserHistory;
using Nokia.Music.Types;
using Nokia.Utilities;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Tasks;
using Nokia.Utilities.Serialisation;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Nokia.Media.MusicClient.ViewModels.Share
{
    /// <summary>
    /// The view model for the Music Share page.
    /// </summary>
    public sealed class ShareViewModel : MusicViewModelBase
    {
        /// <summary>
        /// ShareItem is saved under this name on deactivation, and the file is deleted on closing
        /// and after every restore attempt.
        /// </summary>
        private const string CurrentShareSaveName = "Share.dat";

        public ShareViewModel()
        {
            // Each handler reads ShareItem when the command runs, not when it is created here, so
            // ShareItem may be set after construction.
            this.SendEmailCommand = new DelegateCommand(this.OnSendEmailCommand);
            this.SendSmsCommand = new DelegateCommand(this.OnSendSmsCommand);
            this.ShareWebCommand = new DelegateCommand(this.OnShareWebCommand);
        }

        /// <summary>
        /// Sets the <see cref="IApplicationState"/>.
        /// </summary>
        [Inject]
        public IApplicationState ApplicationState
        {
            set
            {
                // A second assignment throws instead of subscribing again, so each Closing or
                // Deactivated event reaches this instance once.
                if (this._applicationState != null)
                {
                    throw new InvalidOperationException(
                        "This should only be set via dependency injection once.");
                }
                this._applicationState = value;
                // Closing unsubscribes itself in its handler, but Deactivated stays subscribed, so
                // every deactivation saves the item again.
                this._applicationState.Closing += this.OnApplicationClosing;
                this._applicationState.Deactivated += this.OnApplicationDeactivated;
            }
        }

        /// <summary>
        /// Sets the <see cref="IMusicClientLogger"/>.
        /// </summary>
        [Inject]
        public IMusicClientLogger ClientLogger { protected get; set; }

        /// <summary>
        /// Sets the <see cref="IMusicClientAnalytics"/>.
        /// </summary>
        [Inject]
        public IMusicClientAnalytics MusicClientAnalytics { protected get; set; }

        /// <summary>
        /// Sets the <see cref="INetPromoterScoreTriggerModel"/>.
        /// </summary>
        [Inject]
        public INetPromoterScoreTriggerModel NetPromoterScoreTriggerModel { private get; set; }

        /// <summary>
        /// Sets the <see cref="IPhoneTasks"/>.
        /// </summary>
        [Inject]
        public IPhoneTasks PhoneTasks { private get; set; }

        /// <summary>
        /// Sets the <see cref="ISerialiser"/>.
        /// </summary>
        [Inject]
        public ISerialiser Serialiser { private get; set; }

        /// <summary>
        /// Sets the <see cref="IUserEventFactory"/>.
        /// </summary>
        [Inject]
        public IUserEventFactory UserEventFactory { protected get; set; }

        /// <summary>
        /// The command for saving an appointment.
        /// </summary>
        public ICommand SaveAppointmentCommand { get; private set; }

        /// <summary>
        /// The command for sending an email.
        /// </summary>
        public ICommand SendEmailCommand { get; private set; }

        /// <summary>
        /// The command for sending an sms.
        /// </summary>
        public ICommand SendSmsCommand { get; private set; }

        /// <summary>
        /// The <see cref="ShareItem"/>.
        /// </summary>
        public ISharable ShareItem { get; set; }

        /// <summary>
        /// The command for sharing on the web.
        /// </summary>
        public ICommand ShareWebCommand { get; private set; }

        /// <summary>
        /// Gets and sets the show loading screen.
        /// </summary>
        public bool ShowLoadingScreen
        {
            get
            {
                return _showLoadingScreen;
            }
            set
            {
                SetProperty(ref _showLoadingScreen, value, "ShowLoadingScreen");
            }
        }
        private bool _showLoadingScreen;

        private IApplicationState _applicationState;

        /// <summary>
        /// Restores any saved application state back into the view model.
        /// </summary>
        /// <remarks>
        /// This is executed by <see cref="MusicClientApp"/> when the app is constructed.
        /// </remarks>
        public void RestoreFromTombstoneState()
        {
            // An item that is already set takes precedence: the saved copy is deleted without
            // being read.
            if (this.ShareItem != null)
            {
                this.Serialiser.TryDestroy(CurrentShareSaveName);
                return;
            }
            try
            {
                // If deserialisation fails, the error is logged under Tombstoning and ShareItem
                // stays null.
                ShareItem = Serialiser.Deserialize<ISharable>(CurrentShareSaveName);
            }
            catch (Exception ex)
            {
                ClientLogger.LogAsync(ex, ClientLogCategory.Tombstoning, false, new System.Collections.Generic.KeyValuePair<string, string>("Note", "Current ShareItem restoration failed."));
            }
            finally
            {
                // Deleting in finally runs on success and on failure alike, so the same saved item
                // is never restored twice.
                this.Serialiser.TryDestroy(CurrentShareSaveName);
            }
        }

        private async Task LogUserEvent(UserEvent shareEvent)
        {
            // An item with no user event logs nothing; otherwise the position information is
            // awaited before logging, so it is on the event when it is sent.
            if (shareEvent != null)
            {
                await UserEventFactory.AttachPositionInformation(shareEvent);
                MusicClientAnalytics.LogUserEvent(shareEvent, false);
            }
        }

        private void NotifyItemShared()
        {
            this.NetPromoterScoreTriggerModel.OnItemShared();
        }

        private void OnApplicationClosing()
        {
            this._applicationState.Closing -= this.OnApplicationClosing;
            // Only deactivation keeps a saved item; a normal close removes it, so the next fresh
            // launch finds nothing to restore.
            this.Serialiser.TryDestroy(CurrentShareSaveName);
        }

        private void OnApplicationDeactivated()
        {
            if (this.ShareItem != null)
            {
                this.Serialiser.Serialise(CurrentShareSaveName, ShareItem);
            }
        }

        private async void OnSendEmailCommand()
        {
            // The body is built asynchronously by DoShare, while the subject is built
            // synchronously inside the callback.
            await DoShare(ShareItem.BuildEmailBodyAsync, (s) =>
            {
                this.PhoneTasks.SendEmail(ShareItem.BuildEmailSubject(), s);
            });
        }

        private async void OnSendSmsCommand()
        {
            await DoShare(ShareItem.BuildSmsBodyAsync, (s) =>
            {
                PhoneTasks.SendSms(s);
            });
        }

        private async void OnShareWebCommand()
        {
            await DoShare(ShareItem.BuildShareLinkUriAsync, (s) =>
            {
                // A null link reaches this callback only when the item does not require a link,
                // and the share then falls back to a status post made from the body alone.
                if (s != null)
                {
                    PhoneTasks.ShareLink(s, ShareItem.BuildShareLinkBody());
                }
                else
                {
                    PhoneTasks.ShareStatus(ShareItem.BuildShareLinkBody());
                }
            });
        }

        /// <summary>
        /// Example: for SMS, buildAction yields the message text, and shareAction sends it only if
        /// the build succeeds and the link rule in the final branch allows it.
        /// </summary>
        private async Task DoShare<T>(Func<Task<T>> buildAction, Action<T> shareAction)
        {
            if (this.ShareItem == null)
            {
                throw new InvalidOperationException(
                    "ShareItem should have been set prior to calling OnShareWebCommand");
            }

            // The finally block clears this flag whether the build succeeds or throws.
            this.ShowLoadingScreen = true;
            T result;
            try
            {
                result = await buildAction();
            }
            catch (Exception e)
            {
                // A failed build is logged and reported, so it does not escape the command handler.
                this.ExceptionLog.LogException(e);
                this.GenericServiceError();
                return;
            }
            finally
            {
                this.ShowLoadingScreen = false;
            }

            // log user event
            var shareEvent = ShareItem.UserEvent;
            // The event is copied to a local first, so the background task logs the event that was
            // current here. The task is not awaited, so sharing goes on without waiting for
            // analytics.
            Task.Run(() => LogUserEvent(shareEvent));

            this.ShowLoadingScreen = false;
            // Example: if RequiresLinkToShare is true and result is null, the user sees an error
            // only when a last API response exists; otherwise nothing is shared and nothing is
            // reported. If RequiresLinkToShare is false, the callback runs even with a null
            // result.
            if (this.ShareItem.RequiresLinkToShare && result == null)
            {
                if (this.ShareItem.ResponseInfo != null && ShareItem.ResponseInfo.LastApiResponse != null)
                {
                    GenericError(ShareItem.ResponseInfo.LastApiResponse);
                }
            }
            else
            {
                shareAction(result);
                // The net promoter score model is told only after the share action has run.
                NotifyItemShared();
            }
        }
    }
}
