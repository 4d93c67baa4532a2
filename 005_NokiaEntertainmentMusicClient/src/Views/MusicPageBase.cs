using System;
using System.Collections.Generic;
using Windows.ApplicationModel.DataTransfer;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.ViewManagement;
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.ViewModels;
using Windows.UI.Xaml.Navigation;
using Nokia.Entertainment.Music.Client.Models.Sharing;

namespace Nokia.Entertainment.Music.Client.Views
{
    /// <summary>
    /// Base class for MusicClient pages. Handles share requests, Windows layout management
    /// and loading and cleaning of view data on navigation.
    /// </summary>
    /// <remarks>
    /// Defines <typeparamref name="T"/>, the View Model specific to this page, to
    /// support strongly-typed access to the ViewModel through
    /// the <see cref="ViewModel"/> property, which derived pages must implement.
    /// </remarks>

    // ReSharper disable once ClassNeverInstantiated.Global
    internal abstract class MusicPageBase<T>
        : Page
        where T : ViewModelBase
    {
        /// <summary>
        /// Fetched once for the current view on first navigation and reused afterwards, so
        /// OnNavigatedFrom can unsubscribe from the same instance it subscribed to.
        /// </summary>
        private DataTransferManager _dataTransferManager;
        /// <summary>
        /// Null while no control tracks layout; it is created with the first registered control and
        /// dropped when the last one leaves, which is also when the window SizeChanged subscription
        /// is added and removed.
        /// </summary>
        private List<Control> _layoutAwareControls;

        /// <summary>
        /// Gets the instance of the ViewModel.
        /// Derived classes
        /// override this getter to return a strongly typed accessor for the ViewModel.
        /// </summary>
        /// <value>An instance of ViewModel of Type T.</value>
        protected abstract T ViewModel { get; }

        /// <summary>
        /// Logs when the page is finalised.
        /// </summary>
        ~MusicPageBase()
        {
            Logger.Debug(this, "'{0}' Destructing", GetType().Name);
        }

        #region Event Handling

        /// <summary>
        /// Records which app the user shared to; only subscribed while the page is the navigated-to
        /// page.
        /// </summary>
        private void OnTargetApplicationChosen(DataTransferManager sender, TargetApplicationChosenEventArgs args)
        {
            Kernel_MusicAnalytics.Get()
                .LogAction(AnalyticsEventType.ShareTargetChosen, args.ApplicationName, false);
        }

        /// <summary>
        /// Async void because it is an event handler, so any exception must be caught here;
        /// otherwise it would escape to the dispatcher instead of being logged.
        /// </summary>
        private async void OnShareDataRequested(DataTransferManager sender, DataRequestedEventArgs args)
        {
            // The deferral keeps the share request open while the view model fills it
            // asynchronously; without it the request would be read as soon as the first await
            // yields.
            var deferral = args.Request.GetDeferral();

            try
            {
                var dataRequestAdapter = new DataRequestAdapter(args.Request);
                await ViewModel.ConfigureShareRequestAsync(dataRequestAdapter);
            }
            catch (Exception exception)
            {
                Logger.Error(this, "OnShareDataRequested {0}", exception);
            }
            finally
            {
                // Completed in finally so the share UI is released even when configuring the
                // request throws.
                deferral.Complete();
            }
        }

        /// <summary>
        /// Sealed so derived pages hook in through LoadDataForView and AttachEventHandlers instead,
        /// keeping the share subscription and load order fixed.
        /// </summary>
        protected sealed override void OnNavigatedTo(NavigationEventArgs e)
        {
            var navigationParameters = Kernel_Navigation.Get().CurrentNavigationParameters();
            Logger.Debug(this, "Page Navigation for {0}: {1} {2} {3}", GetType().Name, e.NavigationMode, e.Parameter, navigationParameters.PageLoadMode);

            base.OnNavigatedTo(e);
            if (_dataTransferManager == null)
            {
                _dataTransferManager = DataTransferManager.GetForCurrentView();
            }

            // Page handlers are attached before the share events and before the data load, so they
            // see any changes made while loading.
            AttachEventHandlers();
            // Each navigation adds one subscription and OnNavigatedFrom removes it; skipping the
            // removal would make every later share request reach this page too.
            _dataTransferManager.DataRequested += OnShareDataRequested;
            _dataTransferManager.TargetApplicationChosen += OnTargetApplicationChosen;

            LoadDataForView(navigationParameters);
        }

        /// <summary>
        /// Unsubscribes in reverse of OnNavigatedTo: share events first, then data is cleaned, then
        /// page handlers are removed.
        /// </summary>
        protected sealed override void OnNavigatedFrom(NavigationEventArgs args)
        {
            Logger.Debug(this, "Page Navigation for {0}: {1} {2}", GetType().Name, args.NavigationMode, args.Parameter);

            base.OnNavigatedFrom(args);

            _dataTransferManager.DataRequested -= OnShareDataRequested;
            _dataTransferManager.TargetApplicationChosen -= OnTargetApplicationChosen;

            // The navigation mode is passed on so a page can choose to keep its data, for example
            // when navigating forward and expecting to come back.
            CleanDataFromView(args.NavigationMode);
            RemoveEventHandlers();
        }

        #endregion

        protected virtual
        void CleanDataFromView(NavigationMode navigationMode)
        {
        }

        protected virtual void LoadDataForView(Nokia.Music.Features.Navigation.INavigationParameters parameters)
        {
        }

        protected virtual void AttachEventHandlers()
        {
        }

        protected virtual void RemoveEventHandlers()
        {
        }

        #region Layout Management

        /// <summary>
        /// Invoked as an event handler, typically on the <see cref="FrameworkElement.Loaded"/>
        /// event of a <see cref="Control"/> within the page.
        /// Instructs the <see cref="Control"/> to start tracking
        /// view state changes and update its appearance accordingly.
        /// </summary>
        /// <param name="sender">Instance of <see cref="Control"/> that is tracking
        /// view state changes.</param>
        /// <param name="e">Event data that describes how this method is executed.</param>
        private void StartLayoutUpdates(object sender, RoutedEventArgs e)
        {
            var control = sender as Control;
            if (control == null) return;

            // Only the first control subscribes to SizeChanged, so one window resize causes a
            // single InvalidateVisualState pass over all controls.
            if (this._layoutAwareControls == null)
            {
                // Start listening to view state changes when there are controls interested in updates.
                Window.Current.SizeChanged += this.WindowSizeChanged;

                this._layoutAwareControls = new List<Control>();
            }

            this._layoutAwareControls.Add(control);

            // Set the initial visual state of the control.
            VisualStateManager.GoToState(control, DetermineVisualState(ApplicationView.Value), false);
        }

        /// <summary>
        /// Invoked as an event handler, typically on the <see cref="FrameworkElement.Unloaded"/>
        /// event of a <see cref="Control"/> within the page.
        /// Instructs the <see cref="Control"/> to stop tracking
        /// view state changes.
        /// </summary>
        /// <param name="sender">Instance of <see cref="Control"/> that is tracking
        /// view state changes.</param>
        /// <param name="e">Event data that describes how this method is executed.</param>
        private void StopLayoutUpdates(object sender, RoutedEventArgs e)
        {
            var control = sender as Control;
            // An unload with no prior load, or after the list was cleared, is ignored.
            if (control == null || this._layoutAwareControls == null) return;

            this._layoutAwareControls.Remove(control);
            if (this._layoutAwareControls.Count == 0)
            {
                // Stop listening to view state changes when no controls are interested in updates.
                this._layoutAwareControls = null;
                Window.Current.SizeChanged -= this.WindowSizeChanged;
            }
        }

        /// <summary>
        /// Invoked as an event handler when the Window's size changes.
        /// </summary>
        /// <param name="sender">Instance of <see cref="Window"/> where the event handler is
        /// attached.</param>
        /// <param name="e">Event data that describes the new size of the Window.</param>
        private void WindowSizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            this.InvalidateVisualState();

            // Narrow windows of 520 pixels or less are logged as snapped use on every resize
            // within that width, not only when crossing into it.
            if (e.Size.Width <= 520)
            {
                ViewModel.LogSnapView(GetType().Name);
            }
        }

        /// <summary>
        /// Re-evaluates the state of the controls interested in view state.
        /// </summary>
        private void InvalidateVisualState()
        {
            if (this._layoutAwareControls != null)
            {
                // Loop through all controls that are interested in view state changes, and set their visual state
                // based on the current view state
                string visualState = DetermineVisualState(ApplicationView.Value);
                foreach (var layoutAwareControl in this._layoutAwareControls)
                {
                    VisualStateManager.GoToState(layoutAwareControl, visualState, false);
                }
            }
        }

        /// <summary>
        /// Determines how to represent the specified view state as a visual state.
        /// Returns the view state's name.
        /// </summary>
        /// <param name="viewState">View state to be represented.</param>
        /// <returns>Name of the appropriate visual state.</returns>
        private string DetermineVisualState(ApplicationViewState viewState)
        {
            // The visual state names in XAML must match ApplicationViewState member names exactly,
            // such as "Snapped" or "FullScreenLandscape".
            return viewState.ToString();
        }

        #endregion
    }
}
