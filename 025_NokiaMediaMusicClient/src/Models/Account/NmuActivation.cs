/*
 * Decides, after sign-in, whether this device's NMU subscription should be activated, merged or
 * reported, and shows the matching message boxes. BeginNmuFlowIfApplicable parses the account's
 * subscriptions into NmuSettings and may ask the caller to fetch device entitlements. It then
 * activates through the service client, asks the user to confirm a merge first, or reports a
 * SignedInState through the signInDone callback. ShowNmuErrorMessageIfRequired later turns such a
 * state into a message box. Each callback-based box is wrapped in a TaskCompletionSource whose
 * task completes when the box's callback runs, and NmuSettings is created lazily and shared by all
 * these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Nokia.Media.MusicClient.Models.Device;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Private;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Devices;
using Nokia.Utilities.Network;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Navigation;
using Nokia.Utilities.Phone.Notification;

namespace Nokia.Media.MusicClient.Models.Account
{
    public class NmuActivation : INmuActivation
    {
        /// <summary>
        /// Backing field for NmuSettings; it stays null until the property is first read or a value
        /// is assigned.
        /// </summary>
        private INmuSettings _nmuSettings;
        /// <summary>
        /// Set from the last successful acquire response; zero selects the plain activation text,
        /// and any other value is formatted into the merge text.
        /// </summary>
        private int _previousSubscriptionLength;

        /// <summary>
        /// Injected dependencies are write-only from outside and none is null-checked here, so all
        /// must be set before any method runs.
        /// </summary>
        [Inject]
        public IApplicationDispatcherService ApplicationDispatcher{private get;set;}
        [Inject]
        public IApplicationSettings ApplicationSettings{ private get; set; }
        [Inject]
        public IDeviceEntitlements DeviceEntitlements{private get;set;}
        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation{private get;set;}
        [Inject]
        public IMessageBox MessageBox{private get;set;}
        [Inject]
        public IMusicClientFactory MusicApiFactory{private get;set;}
        [Inject]
        public INavigationModel NavigationModel{private get;set;}
        [Inject]
        public INokiaAccountProxy NokiaAccountProxy{private get;set;}
        [Inject]
        public IStoreSettings StoreSettings{private get;set;}

        /// <summary>
        /// The first get creates the settings bound to ApplicationSettings; a value assigned from
        /// outside replaces the lazily created one.
        /// </summary>
        public INmuSettings NmuSettings
        {
            get { return this._nmuSettings ?? (this._nmuSettings = this.CreateNmuSettings()); }
            set { this._nmuSettings = value; }
        }

        /// <summary>
        /// Requests the subscription for this device's IMEI, passing the days remaining held in
        /// NmuSettings, then hands the response on; action receives the resulting SignedInState.
        /// </summary>
        public async Task ActivateNmuSubscription(string userId,
            Func<SignedInState, Task> action)
        {
            IMusicClient service = this.MusicApiFactory.Create();

            Response<AcquireSubscriptionResponse> response = await
                service.AcquireSubscriptionByDeviceAsync(this.DeviceEntitlements.Entitlements.Imei, this.NmuSettings.DaysRemainingOnSubscription);

            await this.OnActivateNmuCommandCompleted(response, action);
        }

        /// <summary>
        /// Returns false when the caller should stop its sign-in flow. The entitlement branch runs
        /// only when NMU is not yet activated and downloads are DrmFree; otherwise entitlements are
        /// refreshed when online and None is reported.
        /// </summary>
        public async Task<bool> BeginNmuFlowIfApplicable(IAccount currentUser,
            IUserSubscriptions subscriptions,
            Func<Task> requestDeviceEntitlement,
            Func<SignedInState, Task> signInDone)
        {
            bool continueOperation = true;

            // Parsing comes first so Activated, HasSubscriptionExpired and
            // DaysRemainingOnSubscription reflect this account before any check below.
            this.NmuSettings.ParseSubscriptions(subscriptions);

            if (!this.NmuSettings.Activated && this.StoreSettings.FeatureConfiguration.UnlimitedDownloadsStatus == UnlimitedDownloadsStatus.DrmFree)
            {
                // Entitlements are requested only when the device is not already entitled; the
                // status is read again afterwards because the callback may change it.
                if (this.DeviceEntitlements.Status != DeviceStatus.DeviceEntitledToNmu)
                {
                    await requestDeviceEntitlement();
                }

                // Any status other than entitled or Unknown falls through with no callback and
                // leaves continueOperation true.
                if (this.DeviceEntitlements.Status ==
                    DeviceStatus.DeviceEntitledToNmu ||
                    this.DeviceEntitlements.Status ==
                    DeviceStatus.DeviceEntitledToNmu)
                {
                    if (this.DeviceEntitlements.Entitlements.CanActivateNmu)
                    {
                        // userId stays null when there is no account or it has no Id; later that
                        // skips storing the dismissal key.
                        string userId =
                            (currentUser != null &&
                             currentUser.Id != null)
                                ? currentUser.Id
                                : null;

                        // An active RadioPlusUnlimited subscription tied to no registered device
                        // means activating here would merge, so the user must confirm first;
                        // declining returns false.
                        if (this.CheckUserHasValidNmuOnAnotherDevice(
                            subscriptions))
                        {
                            continueOperation =
                                await
                                this.MergeNmuWarning(userId, signInDone);
                        }
                        else
                        {
                            await this.ActivateNmuSubscription(
                                userId,
                                signInDone);
                        }
                    }
                    else
                    {
                        // The device cannot activate: a registered device gets
                        // NmuSubscriptionEnded or AlreadyRegisteredDevice depending on expiry,
                        // anything else an activation failure.
                        if (this.NmuSettings.Activated == false &&
                            this.DeviceEntitlements.Entitlements.
                                IsARegisteredDevice)
                        {
                            signInDone(
                                this.NmuSettings.HasSubscriptionExpired
                                    ? SignedInState.NmuSubscriptionEnded
                                    : SignedInState.AlreadyRegisteredDevice);
                        }
                        else
                        {
                            signInDone(
                                SignedInState.NmuActivationFailure);
                        }
                    }
                }
                else if (this.DeviceEntitlements.Status ==
                         DeviceStatus.Unknown)
                {
                    // With status Unknown, the last HTTP status decides the failure reported. For
                    // example, 404 yields NmuActivationFailure, while 500 or no status at all
                    // yields DeviceEntitlementsServiceError; both paths stop the operation.
                    HttpStatusCode? httpCode =
                        this.DeviceEntitlements.LastKnownHttpStatus;

                    if (httpCode.HasValue &&
                        (httpCode == HttpStatusCode.OK ||
                         httpCode == HttpStatusCode.Accepted ||
                         httpCode == HttpStatusCode.NoContent ||
                         httpCode == HttpStatusCode.NotFound))
                    {
                        continueOperation = false;

                        signInDone(
                            SignedInState.NmuActivationFailure);
                    }
                    else
                    {
                        continueOperation = false;

                        signInDone(
                            SignedInState.DeviceEntitlementsServiceError);
                    }
                }
            }
            else
            {
                // Entitlements are refreshed only when a network is available, and None is
                // reported either way.
                if (this.DeviceNetworkInformation.IsNetworkAvailable)
                {
                    await this.DeviceEntitlements.Refresh(true, null);
                }

                signInDone(SignedInState.None);
            }

            return continueOperation;
        }

        /// <summary>
        /// An expired subscription shows the ended message; otherwise the activation prompt may be
        /// shown. The result is whatever the shown box returns.
        /// </summary>
        public async Task<bool> CheckNmuNeedsActivationOrHasExpired(IAccount currentUser)
        {
            bool continueOperation = true;

            if (this.NmuSettings.HasSubscriptionExpired)
            {
                // Passing false for isSilentSignIn means the ended message is shown even if it was
                // dismissed before.
                continueOperation =
                    await
                    this.ShowNmuErrorMessageIfRequired(currentUser,
                        false,
                        SignedInState.NmuSubscriptionEnded);
            }
            else
            {
                continueOperation =
                    await this.ShowTimeToActivateMessage();
            }

            return continueOperation;
        }

        /// <summary>
        /// True only when an active RadioPlusUnlimited subscription exists and the account has no
        /// device or an unregistered one; null subscriptions give false. Example: active
        /// subscription with Device set and IsDeviceRegistered false makes reregisterDevice true,
        /// so the result is true.
        /// </summary>
        public bool CheckUserHasValidNmuOnAnotherDevice(IUserSubscriptions subscriptions)
        {
            bool result = false;
            Nokia.Music.Private.Types.Account.Subscription subscription = null;

            if (subscriptions != null)
            {
                // Only the first matching subscription is considered.
                subscription =
                    subscriptions.Subscriptions.FirstOrDefault(
                        x =>
                        x.Type ==
                        SubscriptionType.RadioPlusUnlimited &&
                        x.Status ==
                        SubscriptionStatus.Active);

                bool registerNewDevice = subscription != null &&
                                         subscriptions.Device == null;

                bool reregisterDevice = subscription != null &&
                                        subscriptions.Device != null &&
                                        !subscriptions.Device.IsDeviceRegistered;

                if (registerNewDevice || reregisterDevice)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// None, Ineligible and WrongSubscriptionTerritory show the technical-issue box; any other
        /// conflict type shows nothing. The result is false in both cases.
        /// </summary>
        public async Task<bool> ShowNmuActivationFailureError(SubscriptionConflictType nmuActivationErrorType)
        {
            bool continueOperation = false;

            if (nmuActivationErrorType == SubscriptionConflictType.None ||
                nmuActivationErrorType ==
                SubscriptionConflictType.Ineligible ||
                nmuActivationErrorType ==
                SubscriptionConflictType.WrongSubscriptionTerritory)
            {
                continueOperation = await this.ShowTechnicalIssue();
            }

            return continueOperation;
        }

        /// <summary>
        /// Returns the result of the box shown, or false when nothing is shown. NmuActivated passes
        /// ShouldShowErrorMessage but has no case in the switch, so it shows nothing.
        /// </summary>
        public async Task<bool> ShowNmuErrorMessageIfRequired(IAccount currentUser,
            bool isSilentSignIn,
            SignedInState state)
        {
            bool needToShowMessage = false;

            if (this.ShouldShowErrorMessage(state, isSilentSignIn))
            {
                switch (state)
                {
                    case SignedInState.NmuActivationFailure:

                        // With IsGarvaToTiedToNmu set, the failure is passed on as a territory
                        // conflict, which ends in the technical-issue box.
                        if (this.StoreSettings.FeatureConfiguration.IsGarvaToTiedToNmu)
                        {
                            needToShowMessage =
                                await
                                this.ShowNmuActivationFailureError(SubscriptionConflictType.
                                    WrongSubscriptionTerritory);
                        }
                        else
                        {
                            needToShowMessage =
                                await this.ShowNmuConcession();
                        }

                        break;
                    case SignedInState.AlreadyRegisteredDevice:

                        needToShowMessage = await this.ShowDeviceAlreadyRegisteredInformation();

                        break;
                    case SignedInState.NmuSubscriptionEnded:

                        string userId =
                            (currentUser != null &&
                             currentUser.Id != null)
                                ? currentUser.Id
                                : null;

                        needToShowMessage =
                            await this.ShowNmuSubscriptionEndedInformation(userId);

                        break;
                    // A declined merge shows nothing and returns false.
                    case SignedInState.NmuMergeDeclined:

                        needToShowMessage = false;

                        break;
                    case SignedInState.DeviceEntitlementsServiceError:

                        needToShowMessage = await this.ShowNetworkError();

                        break;
                }
            }

            return needToShowMessage;
        }

        /// <summary>
        /// Resolves false once the box closes, whatever is pressed. Title, text and buttons depend
        /// on whether voucher renewal is enabled and whether the landing page is current.
        /// </summary>
        public async Task<bool> ShowNmuSubscriptionEndedInformation(string userId)
        {
            TaskCompletionSource<bool> wrapper = new TaskCompletionSource<bool>();

            // The box is built and shown on the UI thread; the awaiting caller resumes only when
            // the box callback sets the result.
            this.ApplicationDispatcher.UiDispatch(() =>
            {
                StringBuilder sb = new StringBuilder();
                List<string> buttons = new List<string>();
                // Being on the landing page means the box appears at launch; there only an OK
                // button is offered.
                bool messageOnAppLaunch = this.NavigationModel.CurrentPage
                    .StartsWith("/Pages/LandingPage.xaml");
                string title = Resource.NmuRenewalsTitle;
                if (this.StoreSettings.Configuration.NmuVoucherRenewalEnabled)
                {
                    sb.Append(Resource.NmuRenewalsText);
                    if (messageOnAppLaunch)
                    {
                        sb.AppendLine();
                        sb.AppendLine();
                        sb.Append(Resource.NmuRenewalsText2);
                        buttons.Add(Resource.MessageBoxOkButton);
                    }
                    else
                    {
                        // Away from launch, button 0 is renew and button 1 is not-now.
                        buttons.Add(Resource.NmuRenewalsButton);
                        buttons.Add(Resource.NmuRenewalsNotNowButton);
                    }
                }
                else
                {
                    title = Resource.NmuNoRenewalsTitle;
                    sb.Append(Resource.NmuNoRenewalsText);
                    buttons.Add(Resource.MessageBoxOkButton);
                }

                this.MessageBox.BeginShow(title, sb.ToString(), buttons, 0, ar =>
                {
                    // The dismissal key is stored before reading which button was pressed, so
                    // ShouldShowErrorMessage can skip this message on a later silent sign-in.
                    if (userId != null)
                    {
                        this.NmuSettings.SetDismissedNmuExpiryWarningKey(userId);
                    }
                    int? index = this.MessageBox.EndShow(ar);

                    if (StoreSettings.Configuration.NmuVoucherRenewalEnabled)
                    {
                        // With renewals on, button 0 at launch goes to the main page and button 0
                        // elsewhere opens voucher redemption; other indices navigate nowhere.
                        if (index == 0 && messageOnAppLaunch)
                        {
                            this.ApplicationDispatcher.UiDispatch(
                                () => this.NavigationModel.NavigateTo(
                                    "/Pages/Main/MainPage.xaml"));
                        }
                        else if (index == 0)
                        {
                            this.ApplicationDispatcher.UiDispatch(() => this.NavigationModel.NavigateTo("/Pages/NMU/RedeemNmuVoucher.xaml"));
                        }
                    }
                    wrapper.TrySetResult(false);
                }, null);
            });

            return await wrapper.Task;
        }

        /// <summary>
        /// The activation prompt appears only for a signed-out user on a DrmFree configuration
        /// whose device can activate; otherwise the result is true.
        /// </summary>
        public async Task<bool> ShowTimeToActivateMessage()
        {
            bool continueOperation;

            if (this.NokiaAccountProxy.IsSignedIn == false &&
                this.StoreSettings.FeatureConfiguration.
                    UnlimitedDownloadsStatus ==
                UnlimitedDownloadsStatus.DrmFree &&
                this.DeviceEntitlements.Entitlements.CanActivateNmu)
            {
                continueOperation = await this.ShowTimeToActivateNmu();
            }
            else
            {
                continueOperation = true;
            }

            return continueOperation;
        }

        /// <summary>
        /// Hands the settings the injected ApplicationSettings, so reading NmuSettings before
        /// injection binds them to null.
        /// </summary>
        private INmuSettings CreateNmuSettings()
        {
            return new NmuSettings { ApplicationSettings = this.ApplicationSettings };
        }

        /// <summary>
        /// Shows an OK/Cancel merge warning. OK activates and returns true after activation
        /// finishes; Cancel reports NmuMergeDeclined and returns false.
        /// </summary>
        private async Task<bool> MergeNmuWarning(
            string userId, 
            Func<SignedInState, Task> action)
        {
            StringBuilder sb = new StringBuilder();
            TaskCompletionSource<bool> wrapper = new TaskCompletionSource<bool>();

            // The four text parts are separated by blank lines.
            sb.AppendLine(Resource.NmuMergeText1);

            sb.AppendLine();

            sb.AppendLine(Resource.NmuMergeText2);

            sb.AppendLine();

            sb.AppendLine(Resource.NmuMergeText3);

            sb.AppendLine();

            sb.AppendLine(Resource.NmuMergeText4);

            this.ApplicationDispatcher.UiDispatch(() => this.MessageBox.Show(
                Resource.NmuMergeTitle,
                sb.ToString(),
                MessageBoxButton.OKCancel,
                async result =>
                {
                    if (result == MessageBoxResult.OK)
                    {
                        // The result is set only after activation, including its own confirmation
                        // box, completes, so the caller stays suspended through the whole
                        // activation.
                        await this.ActivateNmuSubscription(userId, action);
                        wrapper.TrySetResult(true);
                    }
                    else
                    {
                        action(SignedInState.NmuMergeDeclined);
                        wrapper.TrySetResult(false);
                    }
                }));

            return await wrapper.Task;
        }

        /// <summary>
        /// On success, marks the device registered, stores the first returned subscription, shows
        /// the confirmation and reports NmuActivated when the box closes. On failure, a response
        /// with a body shows the conflict error; one without reports NmuActivationFailure.
        /// </summary>
        private async Task OnActivateNmuCommandCompleted(
            Response<AcquireSubscriptionResponse> response,
            Func<SignedInState, Task> action)
        {
            if (response.Succeeded)
            {
                TaskCompletionSource<bool> wrapper = new TaskCompletionSource<bool>();

                this.DeviceEntitlements.SetDeviceRegistered();

                IList<Nokia.Music.Private.Types.Account.Subscription> subscription = response.Result.Subscriptions;
                if (subscription != null && 
                    subscription.Count > 0)
                {
                    // Only the first returned subscription is parsed into the settings.
                    this.NmuSettings.ParseSubscription(subscription[0]);
                }

                this._previousSubscriptionLength =
                    response.Result.PreviousSubscriptionLength;

                StringBuilder sb = new StringBuilder();

                // Example: PreviousSubscriptionLength 30 formats 30 into the merge text, while 0
                // selects the plain activated text.
                if (this._previousSubscriptionLength == 0)
                {
                    sb.AppendLine(Resource.NmuActivatedOrMergeMessageBoxInfo1);
                    sb.AppendLine();
                    sb.AppendLine(Resource.NmuActivatedMessageBoxInfo2);
                }
                else
                {
                    sb.AppendLine(Resource.NmuActivatedOrMergeMessageBoxInfo1);
                    sb.AppendLine();
                    sb.AppendFormat(Resource.NmuMergeMessageBoxInfo2,
                        this._previousSubscriptionLength);
                }

                string[] buttons = {
		                            Resource.MessageBoxOkButton
	                            };
                // OnReadyToClose runs before the task is completed, so action is invoked before
                // the awaiting caller resumes.
                this.ApplicationDispatcher.UiDispatch(() => this.MessageBox.BeginShow(
                    Resource.NmuActivatedOrMergeMessageBoxHeader,
                    sb.ToString(),
                    buttons,
                    0,
                    ar =>
                    {
                        this.OnReadyToClose(ar, action);
                        wrapper.TrySetResult(true);

                    },
                    null));

                await wrapper.Task;
            }
            else
            {
                if (response.Result != null)
                {
                    // In this branch only the error box is shown and action is not called.
                    await this.ShowNmuActivationFailureError(response.Result.ConflictType);
                }
                else
                {
                    action(SignedInState.NmuActivationFailure);
                }
            }
        }

        /// <summary>
        /// Ends the confirmation box, then reports NmuActivated to the caller's callback.
        /// </summary>
        private void OnReadyToClose(IAsyncResult result, Func<SignedInState, Task> action)
        {
            this.MessageBox.EndShow(result);

            action(SignedInState.NmuActivated);
        }

        /// <summary>
        /// Determines whether an NMU error message should be shown.
        /// </summary>
        /// <param name="state">The sign in state.</param>
        /// <param name="isSilentSignIn">Whether this is a silent or normal sign in.</param>
        /// <returns>Whether the error message should be shown.</returns> 
        private bool ShouldShowErrorMessage(SignedInState state, bool isSilentSignIn)
        {
            // The switch assigns on every path, including default, so this starting value is
            // always overwritten.
            bool showMessage = !isSilentSignIn;

            switch (state)
            {
                case SignedInState.NmuSubscriptionEnded:

                    // An expired subscription is shown on normal sign-in, and on silent sign-in
                    // only while no dismissal key is stored.
                    showMessage = !isSilentSignIn ||
                    !this.NmuSettings.ContainsDismissedNmuExpiryWarningKey();

                    break;
                // These states are shown whether or not the sign-in is silent.
                case SignedInState.NmuActivationFailure:
                case SignedInState.AlreadyRegisteredDevice:
                case SignedInState.NmuActivated:
                case SignedInState.NmuMergeDeclined:
                case SignedInState.DeviceEntitlementsServiceError:
                    showMessage = true;
                    break;

                // Any other state, such as None, shows nothing.
                default:
                    showMessage = false; // Do not show a message
                    break;
            }

            return showMessage;
        }

        /// <summary>
        /// Shows the already-linked box with default buttons and resolves false when its callback
        /// runs.
        /// </summary>
        private async Task<bool> ShowDeviceAlreadyRegisteredInformation()
        {
            TaskCompletionSource<bool> wrapper = new TaskCompletionSource<bool>();

            this.MessageBox.BeginShow(
                Resource.NmuErrorMessageBoxHeader,
                Resource.NmuErrorMessageBoxPhoneAlreadyLinked,
                null,
                0,
                ar =>
                {

                    wrapper.TrySetResult(false);
                },
                null);

            return await wrapper.Task;
        }

        /// <summary>
        /// Shows the general technical-issue box and resolves false once it is closed.
        /// </summary>
        private async Task<bool> ShowTechnicalIssue()
        {
            TaskCompletionSource<bool> wrapper = new TaskCompletionSource<bool>();

            this.MessageBox.BeginShow(
                Resource.NmuErrorMessageBoxHeader,
                Resource.NmuErrorMessageBoxGeneralTechIssue,
                null,
                0,
                ar =>
                {
                    this.MessageBox.EndShow(ar);

                    wrapper.TrySetResult(false);
                },
                null);

            return await wrapper.Task;
        }

        /// <summary>
        /// Shows the downloads-unavailable box and resolves false once it is closed.
        /// </summary>
        private async Task<bool> ShowNmuConcession()
        {
            TaskCompletionSource<bool> wrapper = new TaskCompletionSource<bool>();

            this.MessageBox.BeginShow(
                Resource.FeedbackDownloadsUnavailableTitle,
                Resource.FeedbackDownloadsUnavailableMessage,
                null,
                0,
                ar =>
                {
                    this.MessageBox.EndShow(ar);

                    wrapper.TrySetResult(false);
                },
                null);
            return await wrapper.Task;
        }

        /// <summary>
        /// Shows the service error box and resolves false once it is closed.
        /// </summary>
        private async Task<bool> ShowNetworkError()
        {
            TaskCompletionSource<bool> wrapper = new TaskCompletionSource<bool>();

            this.MessageBox.BeginShow(
                Resource.ServiceErrorTitle,
                Resource.ServiceErrorText,
                null,
                0,
                ar =>
                {
                    this.MessageBox.EndShow(ar);

                    wrapper.TrySetResult(false);
                },
                null);
            return await wrapper.Task;
        }

        /// <summary>
        /// Shows the activation prompt with default buttons and resolves with whether the caller
        /// should continue.
        /// </summary>
        private async Task<bool> ShowTimeToActivateNmu()
        {
            bool continueOperation = true;
            StringBuilder sb = new StringBuilder();
            TaskCompletionSource<bool> wrapper = new TaskCompletionSource<bool>();

            sb.AppendLine(Resource.NmuTimeToActivateMessageBoxInfo1);

            sb.AppendLine();  

            sb.AppendLine(Resource.NmuTimeToActivateMessageBoxInfo2);

            sb.AppendLine();

            sb.AppendLine(Resource.NmuTimeToActivateMessageBoxInfo3);

            this.MessageBox.BeginShow(
                Resource.NmuTimeToActivateMessageBoxHeader,
                sb.ToString(),
                null,
                0,
                ar =>
                {
                    int? index = this.MessageBox.EndShow(ar);

                    // A box closed with no button gives null and false; button 0 gives true, and
                    // any other index keeps the initial true.
                    if (index == null)
                    {
                        continueOperation = false;
                    }
                    else if (index == 0)
                    {
                        continueOperation = true;
                    }

                    wrapper.TrySetResult(continueOperation);
                },
                null);

            return await wrapper.Task;
        }
    }
}
