namespace Nokia.Media.MusicClient.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Windows.Navigation;
    using Nokia.Media.MusicClient.Models.ApplicationProgress;
    using Nokia.Media.MusicClient.ViewModels.ErrorHandler;
    using Nokia.Music.Private;
    using Nokia.Service.Media;
    using Nokia.Utilities.Culture;
    using Nokia.Utilities.Exceptions;
    using Nokia.Utilities.Network;
    using Nokia.Utilities.Phone.Navigation;
    using Nokia.Utilities.Phone.Notification;
    using Response = Nokia.Music.Response;

    /// <summary>
    /// Base for screen models: tracks network, service and progress state, shows generic error
    /// dialogs and guards against a second back or home navigation.
    /// </summary>
    public abstract class MusicViewModelBase : PropertyChangedRaisingBase
    {
        /// <summary>
        /// The lock used to ensure that the completed and the pending delegate can be handled correctly
        /// if UI thread and low priority thread interfere.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// The flag to track the network availability state.
        /// </summary>
        private bool _isNetworkUnavailable;

        /// <summary>
        /// The flag to indicate if an operation is in progress, such as pending network requests.
        /// </summary>
        private bool _isOperationInProgress;

        /// <summary>
        /// The flag to track the service availability state.
        /// </summary>
        private bool _isServiceUnavailable;

        /// <summary>
        /// The flag to ensure that we do not trigger 2 back/home navigations
        /// </summary>
        private bool _navigating;

        /// <summary>
        /// Flag to indicate that animations are finished.
        /// </summary>
        private bool animationsCompleted;

        /// <summary>
        /// Flag to prevent endless loop.
        /// </summary>
        private bool _networkUnavailableHasBeenRaised;

        /// <summary>
        /// The action delegate to invoke after animations are completed.
        /// </summary>
        private Action _pendingAnimationCompleted;

        [Inject]
        public IApplicationCulture ApplicationCulture { protected get; set; }

        [Inject]
        public IApplicationScopeProgressIndicator ApplicationScopeProgressIndicator { protected get; set; }

        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation { protected get; set; }

        [Inject]
        public IExceptionLog ExceptionLog { protected get; set; }

        [Inject]
        public IMessageBox MessageBox { protected get; set; }

        [Inject]
        public IMusicClientFactory MusicApiFactory { protected get; set; }

        [Inject]
        public INavigationModel Navigation { protected get; set; }

        [Inject]
        public IResponseErrorHandler ResponseErrorHandler { protected get; set; }

        /// <summary>
        /// Gets or sets the error alerter.
        /// </summary>
        /// <value>
        /// The error alerter.
        /// </value>
        [Inject]
        public IErrorAlerter ErrorAlerter { get; set; }

        /// <summary>
        /// Gets a value indicating whether the network is available.</summary>
        /// <remarks>
        /// To be used with handling UI updates until the requesting service
        /// model keeps track of the error conditions expressed throw this view model.
        /// </remarks>
        [Obsolete("Please use DeviceNetworkInformation")]
        public bool IsNetworkUnavailable
        {
            get
            {
                return this._isNetworkUnavailable;
            }

            private set
            {
                if (value != this._isNetworkUnavailable)
                {
                    this._isNetworkUnavailable = value;
                    this.RaisePropertyChanged("IsNetworkUnavailable");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether an network operation is in progress.
        /// </summary>
        public bool IsOperationInProgress
        {
            get
            {
                return this._isOperationInProgress;
            }

            private set
            {
                if (value != this._isOperationInProgress)
                {
                    this._isOperationInProgress = value;
                    this.RaisePropertyChanged("IsOperationInProgress");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the service is available.</summary>
        /// <remarks>
        /// To be used with handling UI updates until the requesting service
        /// model keeps track of the error conditions expressed throw this view model.
        /// </remarks>
        [Obsolete("Please use DeviceNetworkInformation")]
        public bool IsServiceUnavailable
        {
            get
            {
                return this._isServiceUnavailable;
            }

            private set
            {
                if (value != this._isServiceUnavailable)
                {
                    this._isServiceUnavailable = value;
                    this.RaisePropertyChanged("IsServiceUnavailable");
                }
            }
        }

        /// <summary>
        /// Gets or sets a flag that indicates whether a view requires a UI refresh when it is entered.
        /// </summary>
        public bool RequiresRefresh { get; set; }

        /// <summary>
        /// Callback to indicate that the view animations have completed.
        /// </summary>
        public void AnimationsCompleted()
        {
            // Shares the lock with PerfromAnimationDependentAction, so an action queued while
            // animations are running either runs here or runs at once, never both and never
            // neither.
            lock (this._lock)
            {
                // Later calls do nothing, so the pending action runs at most once.
                if (!this.animationsCompleted)
                {
                    this.animationsCompleted = true;

                    if (this._pendingAnimationCompleted != null)
                    {
                        this._pendingAnimationCompleted();
                    }
                }
            }
        }

        /// <summary>
        /// Hooks the the navigation model to get notified when navigation is complete.
        /// Navigate backwards with optimizations.
        /// </summary>
        public void NavigateAway()
        {
            this.BeforeNavigateAwayHook();

            // The handler removes itself on the next Navigated event and clears _navigating, so a
            // fresh subscription each call does not pile up.
            this.Navigation.Navigated += this.OnNavigationCompleted;
            this.ApplicationDispatcher.UiLazyDispatch(() =>
            {
                // Two quick calls can both queue a dispatch; the flag lets only the first one
                // navigate.
                if (!this._navigating)
                {
                    this._navigating = true;

                    if (this.Navigation.CanGoBack)
                    {
                        this.Navigation.GoBack(false);
                    }
                    else
                    {
                        this.Navigation.NavigateToAndReplace("/Pages/Main/MainPage.xaml");
                    }
                }
            });
        }

        /// <summary>
        /// Hooks the the navigation model to get notified when navigation is complete.
        /// Navigate back to the root page by managing the backstack (no animations).
        /// </summary>
        public void NavigateToHome()
        {
            // Same one-shot navigation guard as NavigateAway, but the back stack is trimmed to the
            // main page instead of stepping back once.
            this.Navigation.Navigated += this.OnNavigationCompleted;
            this.ApplicationDispatcher.UiLazyDispatch(() =>
            {
                if (!this._navigating)
                {
                    this._navigating = true;
                    this.Navigation.RemoveBackEntryUntil("/Pages/Main/MainPage.xaml", "/Pages/Main/MainPage.xaml");
                }
            });
        }

        /// <summary>
        /// Called from the view it's navigated from.
        /// </summary>
        public void NavigatedFrom()
        {
            if (this.ApplicationScopeProgressIndicator != null)
            {
                this.ApplicationScopeProgressIndicator.IndeterminateChanged -= this.OnIndeterminateChanged;
            }

            this.NavigatedFromHook();
        }

        /// <summary>
        /// Called from the view it's navigated to. Will update the network availability state if
        /// there is network availability information. By default the UI has to enforce network
        /// connectivity checks.
        /// </summary>
        public void NavigatedTo()
        {
            // Clears the guard in case a navigation began but this page was shown again before
            // OnNavigationCompleted ran.
            this._navigating = false;
            this.RefreshNetworkAvailability();

            if (this.ApplicationScopeProgressIndicator != null)
            {
                // Paired with the unsubscribe in NavigatedFrom, so a page in the back stack does
                // not keep reacting to progress changes.
                this.ApplicationScopeProgressIndicator.IndeterminateChanged += this.OnIndeterminateChanged;
                // Takes the current value because the event only reports later changes.
                this.IsOperationInProgress = this.ApplicationScopeProgressIndicator.IsIndeterminate;
            }

            // A network error raised earlier on this page, with the network still down on return,
            // sends the user back once; the flag is then cleared so this cannot loop.
            if (this._networkUnavailableHasBeenRaised
                && !this.DeviceNetworkInformation.IsNetworkAvailable)
            {
                this.Navigation.GoBack(false);
                this._networkUnavailableHasBeenRaised = false;
            }

            this.NavigatedToHook();
        }

        /// <summary>
        /// Called from the view it's navigating back to. Allows view models to prevent navigating home.
        /// </summary>
        /// <param name="cancelEventArgs">The information of the backward navigation.</param>
        public virtual void OnBackNavigation(CancelEventArgs cancelEventArgs)
        {
        }

        /// <summary>
        /// Allows implementations to detach any event subscriptions before
        /// the navigation away from the current page is initiated.
        /// </summary>
        protected virtual void BeforeNavigateAwayHook()
        {
        }

        /// <summary>
        /// Handles the service response in a generic way. Will display the confirmation box.
        /// </summary>
        /// <param name="response">The response.</param>
        protected void GenericError(Response response)
        {
            // The service-error callback is wrapped in a lambda so the optional onAcknowledged
            // argument keeps its null default.
            this.ResponseErrorHandler.HandleError(
                response,
                this.GenericNetworkUnavailableError,
                this.GenericLimitedNetworkError,
                () => this.GenericServiceError());
        }

        /// <summary>
        /// Handles the service response in a generic way. Will display the confirmation box. The default
        /// operation is to navigate away from the current page.
        /// </summary>
        /// <param name="response">The response.</param>
        protected void GenericErrorGoBack(Response response)
        {
            this.ResponseErrorHandler.HandleError(
                response,
                this.GenericNetworkUnavailableErrorGoBack,
                this.GenericLimitedNetworkErrorGoBack,
                this.GenericServiceErrorGoBack);
        }

        /// <summary>
        /// Generics the network unavailable error.
        /// </summary>
        protected virtual void GenericNetworkUnavailableError()
        {
            this.ErrorAlerter.GenericNetworkUnavailableError();
        }

        /// <summary>
        /// Generics the network unavailable error go back.
        /// </summary>
        protected void GenericNetworkUnavailableErrorGoBack()
        {
            // Marks the error so NavigatedTo can step back if the page is shown again while still
            // offline.
            this._networkUnavailableHasBeenRaised = true;
            this.ErrorAlerter.GenericNetworkUnavailableError(OnGenericErrorGoBackClose);
        }

        /// <summary>
        /// Generics the limited network error go back.
        /// </summary>
        protected void GenericLimitedNetworkErrorGoBack()
        {
            this._networkUnavailableHasBeenRaised = true;
            this.ErrorAlerter.GenericLimitedNetworkError(this.OnGenericErrorGoBackClose);
        }

        /// <summary>
        /// Generics the limited network error.
        /// </summary>
        protected void GenericLimitedNetworkError()
        {
            // Sets the flag even though this variant does not navigate away itself.
            this._networkUnavailableHasBeenRaised = true;
            this.ErrorAlerter.GenericLimitedNetworkError();
        }

        /// <summary>
        /// Generics the service error.
        /// </summary>
        /// <param name="onAcknowledged">The on acknowledged.</param>
        protected virtual void GenericServiceError(Action onAcknowledged = null)
        {
            this.ErrorAlerter.GenericServiceError(this.OnGenericServiceErrorOk, onAcknowledged);
        }

        /// <summary>
        /// Generics the service error go back.
        /// </summary>
        protected virtual void GenericServiceErrorGoBack()
        {
            this.ErrorAlerter.GenericServiceError(this.OnGenericErrorGoBackClose);
        }

        /// <summary>
        /// Unexpecteds the error.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="onAcknowledged">The on acknowledged.</param>
        protected virtual void UnexpectedError(string errorCode, Action onAcknowledged = null)
        {
            this.ErrorAlerter.UnexpectedError(errorCode, this.OnGenericErrorGoBackClose, onAcknowledged);
        }

        /// <summary>
        /// Unexpecteds the error go back.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        protected virtual void UnexpectedErrorGoBack(string errorCode)
        {
            this.ErrorAlerter.UnexpectedErrorGoBack(errorCode, this.OnGenericErrorGoBackClose);
        }

        protected virtual void LogAndRaiseGenericNetworkUnavailableError()
        {
            this.ExceptionLog.LogException(new InvalidOperationException("Network Offline"));
            this.GenericNetworkUnavailableError();
        }

        protected virtual void LogAndRaiseGenericNetworkUnavailableErrorGoBackClose()
        {
            this.ExceptionLog.LogException(new InvalidOperationException("Network Offline"));
            this.GenericNetworkUnavailableErrorGoBack();
        }

        protected virtual void NavigatedFromHook()
        {
        }

        protected virtual void NavigatedToHook()
        {
        }

        protected virtual void OnCultureChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each go-back dialog ends here: it closes the box, leaves the page and flags the view for
        /// a refresh if it is shown again.
        /// </summary>
        protected void OnGenericErrorGoBackClose(IAsyncResult result)
        {
            this.MessageBox.EndShow(result);
            this.NavigateAway();
            this.RequiresRefresh = true;
        }

        /// <summary>
        /// The acknowledgement action travels in AsyncState and runs only if the box got a real
        /// answer.
        /// </summary>
        protected void OnGenericServiceErrorOk(IAsyncResult result)
        {
            // MessageBoxResult is null if the page is navigated away from before the
            // CostConfirmationBox is acknowledged.
            if (this.MessageBox.EndShow(result).HasValue)
            {
                var handler = result.AsyncState as Action;

                if (handler != null)
                {
                    handler();
                }
            }
        }

        /// <summary>
        /// Performs an action once the view animations have completed.  If the animations have already finished then the action will performed immediately.
        /// Only one pending action is supported.  An <see cref="InvalidOperationException" /> will be thrown if another action is already pending.
        /// </summary>
        /// <param name="action">The action.</param>
        protected void PerfromAnimationDependentAction(Action action)
        {
            // Only one action may wait; a second call before AnimationsCompleted throws instead of
            // replacing the first.
            lock (this._lock)
            {
                if (this.animationsCompleted)
                {
                    action();
                }
                else
                {
                    if (this._pendingAnimationCompleted != null)
                    {
                        throw new InvalidOperationException("Multiple pending animation completed is not supported.");
                    }

                    this._pendingAnimationCompleted = action;
                }
            }
        }

        /// <summary>
        /// Updates the current IsNetworkUnavailable state with the DeviceNetworkInformation results.
        /// </summary>
        [Obsolete("Please use DeviceNetworkInformation")]
        protected void RefreshNetworkAvailability()
        {
            if (this.DeviceNetworkInformation != null)
            {
                this.IsNetworkUnavailable = !this.DeviceNetworkInformation.IsNetworkAvailable;
            }
        }

        /// <summary>
        /// Resets both the network and service availability flags.
        /// </summary>
        [Obsolete("Please use DeviceNetworkInformation")]
        protected void ResetNetworkAvailability()
        {
            this.IsNetworkUnavailable = false;
            this.IsServiceUnavailable = false;
        }

        /// <summary>
        /// Calculates the network availability state from the response code.
        /// </summary>
        /// <param name="responseCode">The response code.</param>
        [Obsolete("Please use DeviceNetworkInformation")]
        protected void SetNetworkAvailabilityFromServiceResponse(ApiCommandStatusCode responseCode)
        {
            // only network request timeout responses should be treated as no connection
            this.IsNetworkUnavailable = !this.DeviceNetworkInformation.IsNetworkAvailable
                                        || responseCode == ApiCommandStatusCode.NetworkRequestTimeout;
            // A timeout counts as no network, never as a service fault, so at most one of the two
            // flags is true. For example, Success while offline gives network unavailable and
            // service available.
            this.IsServiceUnavailable = !this.IsNetworkUnavailable && responseCode != ApiCommandStatusCode.Success;
        }

        [Obsolete("Please use DeviceNetworkInformation")]
        protected void SetNetworkAvailabilityFromServiceResponse(bool succeeded)
        {
            this.IsNetworkUnavailable = !this.DeviceNetworkInformation.IsNetworkAvailable;
            // As above: when the device is offline only the network flag is set, whatever
            // succeeded says.
            this.IsServiceUnavailable = !this.IsNetworkUnavailable && !succeeded;
        }

        private void OnIndeterminateChanged(bool value)
        {
            this.IsOperationInProgress = value;
        }

        private void OnNavigationCompleted(object sender, NavigationEventArgs navigationEventArgs)
        {
            this.Navigation.Navigated -= this.OnNavigationCompleted;
            this._navigating = false;
        }
    }
}
