/*
 * Connects a settings view model to the control. Initialize sets the data context, stores the view
 * model, gives its notification device to the demo control and subscribes to its property changes.
 * Brightness and notification-list changes are copied onto child controls. The two boolean toggles
 * show or hide their panels through paired storyboards. Dispose detaches the handler and disposes
 * the view model, so Initialize has to run first and the control is not set up again after
 * disposal.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.Phone.Controls;
using Nokia.DeviceHub.Views.Controls;
using Nokia.DeviceHub.WirelessChargingPlate.ViewModels;
using Nokia.DeviceHub.WirelessChargingPlate.Models;

namespace Nokia.DeviceHub.WirelessChargingPlate.UserControls
{
    public partial class SettingsControl : IDisposable
    {
        #region Constructor
        public SettingsControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Binds the view model to the view and initializes the UI state.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is caused by null checks.")]
        public void Initialize(SettingsControlViewModel viewModel, Action<int, string> onApplicationNotificationListClicked)
        {
            // The view model is both the binding context and the field the handlers read, so
            // Initialize must come before any property change or brightness event reaches this
            // control.
            DataContext = viewModel;
            _viewModel = viewModel;

            this.DemoControl.Device = _viewModel.Model.NotificationDevice;

            // The list starts collapsed and only becomes visible once
            // IsApplicationNotificationEnabled is raised as true.
            this.ApplicationNotificationList.Visibility = Visibility.Collapsed;

            _viewModel.PropertyChanged += OnViewModelPropertyChanged;

            // Item clicks in the list go straight to the caller-supplied callback rather than
            // through the view model.
            this.ApplicationNotificationList.OnItemClicked = onApplicationNotificationListClicked;

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call does nothing, because the field is null after the first one.
            if (disposing && _viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _viewModel.Dispose();
                _viewModel = null;
            }
        }
        #endregion

        #region Private Methods

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched as exact strings, so renaming a view model property
            // quietly stops its update here.
            if (e.PropertyName.Equals("LightBrightness"))
            {
                this.LightBrightnessControl.Brightness = _viewModel.LightBrightness;
            }
            else if (e.PropertyName.Equals("ApplicationNotifications"))
            {
                this.ApplicationNotificationList.ItemSource = _viewModel.ApplicationNotifications;
            }
            else if (e.PropertyName.Equals("IsApplicationNotificationEnabled"))
            {
                if (this._viewModel.IsApplicationNotificationEnabled)
                {
                    // The list is made visible before the appear storyboard starts, so the
                    // animation can be seen.
                    this.ApplicationNotificationList.Visibility = Visibility.Visible;
                    AppNotificationAppear.Begin();
                }
                else
                {
                    AppNotificationHide.Begin();
                    // Collapsing waits for the hide storyboard to finish so the hide can be seen.
                    // The handler is added on each hide and removes itself when it runs, so
                    // subscriptions don't pile up across toggles.
                    AppNotificationHide.Completed += NotificationHideCompleted;
                }
            }
            else if (e.PropertyName.Equals("IsNightModeEnabled"))
            {
                if (this._viewModel.IsNightModeEnabled)
                {
                    this.TimePickerContainer.Visibility = Visibility.Visible;
                    TimePickerAppear.Begin();
                }
                else
                {
                    TimePickerHide.Begin();
                    // Same pattern as the notification list: the container is collapsed only after
                    // TimePickerHide completes, and the handler unsubscribes itself.
                    TimePickerHide.Completed += TimePickerHideCompleted;
                }
            }

        }

        void NotificationHideCompleted(object sender, EventArgs e)
        {
            AppNotificationHide.Completed -= NotificationHideCompleted;
            this.ApplicationNotificationList.Visibility = Visibility.Collapsed;
        }

        void TimePickerHideCompleted(object sender, EventArgs e)
        {
            TimePickerHide.Completed -= TimePickerHideCompleted;
            this.TimePickerContainer.Visibility = Visibility.Collapsed;
        }


        private void OnLightBrightnessChanged(object sender, BrightnessEventArgs e)
        {
            // After Dispose the field is null, so brightness events that arrive late are dropped
            // instead of reaching a disposed view model.
            if (_viewModel == null)
            {
                return;
            }
            this._viewModel.LightBrightness = e.Brightness;
        }
        #endregion

        #region Private Members
        private SettingsControlViewModel _viewModel;
        #endregion
    }
}
