namespace Nokia.DeviceHub.Views.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Microsoft.Phone.Controls;
    using Nokia.DeviceHub.Common;
    using Nokia.DeviceHub.Common.Analytics;
    using Nokia.DeviceHub.ContentProviders;
    using Nokia.DeviceHub.ContentProviders.DeviceProperties;
    using Nokia.DeviceHub.ContentProviders.Implementation;
    using Nokia.DeviceHub.L10n.Resx;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.AccessWrappers;
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.Service;
    using Nokia.DeviceHub.Utils;
    using Nokia.DeviceHub.Wrappers;
    using Nokia_DeviceHub_ServiceWinPRT;

    /// <summary>
    /// Builds the details page's settings from the device's configuration: a header per group, a list picker
    /// per property with choices (its value written to the accessory when picked), a toggle per control
    /// toggle (notification device settings), a time picker per time choice (night mode), the redirect
    /// buttons and the device image and status icons.
    /// </summary>
    public partial class DeviceDetailsUIHandler
    {
        private const int MAX_DEVICE_COMMUNICATION_WAIT_TIME = 5000;

        private readonly Mutex notificationDeviceMutex = new Mutex();
        private readonly IDeviceHubService service;
        private readonly IViewElements view;
        private readonly IApplicationManager appManager;
        private readonly IRegistryManager registryManager;
        private readonly IDeviceHubAnalytics analytics;
        private readonly ILauncher launcher;
        private readonly IMarketplaceLauncher marketplaceLauncher;
        private readonly List<Property> toggleProperties = new List<Property>();
        private readonly ViewEnabledBindingProperty isViewEnabledProperty = new ViewEnabledBindingProperty();
        private FlowDirection? flowDirection;
        private IDevice device;
        private Image deviceImage;
        private bool disposed;

        public DeviceDetailsUIHandler(IDeviceHubService inService, IViewElements inView, IApplicationManager inAppManager,
            IRegistryManager inRegistryManager, IDeviceHubAnalytics inAnalytics, ILauncher inLauncher, IMarketplaceLauncher inMarketplaceLauncher)
        {
            service = inService;
            view = inView;
            appManager = inAppManager;
            registryManager = inRegistryManager;
            analytics = inAnalytics;
            launcher = inLauncher;
            marketplaceLauncher = inMarketplaceLauncher;
            BindingProperties = new List<BindingPropertyHelper>();
            AppPickerProperties = new AppPickerPropertiesHelper();
            SetDeviceProperty = true;
        }

        public List<BindingPropertyHelper> BindingProperties { get; set; }

        public BindingPropertyHelper BindingProperty { get; set; }

        public ViewEnabledBindingProperty IsViewEnabledProperty
        {
            get { return isViewEnabledProperty; }
        }

        /// <summary>
        /// While false, property values coming from the device are shown without being written back to it.
        /// </summary>
        public bool SetDeviceProperty { get; set; }

        public AppPickerPropertiesHelper AppPickerProperties { get; set; }

        public INotificationDevice NotificationDevice { get; set; }

        public void CreateUIElements(DeviceConfiguration deviceConfig, ICapability bluetoothCapa, IDevice inDevice, INotificationDevice notificationDevice)
        {
            device = inDevice;
            NotificationDevice = notificationDevice;
            view.SettingsListPanel.Children.Clear();
            view.RedirectButtonPanelRef.Children.Clear();
            BindingProperties.Clear();
            toggleProperties.Clear();
            if (deviceConfig == null || deviceConfig.Capabilities == null || deviceConfig.Capabilities.Config == null)
            {
                return;
            }
            Config config = deviceConfig.Capabilities.Config;
            foreach (Group group in config.Groups ?? new List<Group>())
            {
                if (group.Label != null && !string.IsNullOrEmpty(group.Label.Description))
                {
                    view.SettingsListPanel.Children.Add(GetLabel(Translator.Translate(group.Label.Description), group.Label.Color, null));
                }
                foreach (Property property in group.Properties ?? new List<Property>())
                {
                    if (property.Choices != null && property.Choices.Count > 0)
                    {
                        CreateChoiceUI(property, bluetoothCapa);
                    }
                    else if (property.CtrlToggle != null)
                    {
                        CreateToggleUI(property);
                    }
                    else if (property.TimeChoice != null)
                    {
                        CreateTimeUI(property);
                    }
                }
            }
            // The status icons (battery, talk time, playback time) show the texts the view model keeps in
            // IsViewEnabledProperty.
            view.IconImageListPanel.Children.Clear();
            CreateIconImage("BatteryIcon", new Binding("BatteryText"), new Binding("BatteryStatusText"));
            CreateIconImage("TalkTimeIcon", new Binding("TalkTimeText"), new Binding("TalkTimeStatusText"));
            CreateIconImage("PlayTimeIcon", new Binding("PlayBackTimeText"), new Binding("PlayBackTimeStatusText"), new Binding("IsPlayBackPanelVisible"));
            if (config.External != null && config.External.Item != null)
            {
                Item item = config.External.Item;
                CreateButtonUI(item.Description, item.Description, (s, e) => OpenExternal(item.ExternAction));
            }
            UpdateVisibilities();
        }

        public void CreateDeviceImage(Icon icon)
        {
            view.DeviceImageGrid.Children.Clear();
            if (icon == null || icon.Images == null)
            {
                return;
            }
            foreach (IconImage image in icon.Images)
            {
                var element = new Image { Name = image.ImagePathData, Source = ImageFor(image.ImagePathData) };
                double opacity;
                if (double.TryParse(image.ImageOpacity, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out opacity))
                {
                    element.Opacity = opacity;
                }
                if (image.ImageType == DeviceConfigurationProvider.DEVICE_IMAGE_TYPE_BASE)
                {
                    deviceImage = element;
                }
                view.DeviceImageGrid.Children.Add(element);
            }
        }

        public void UpdateImageStatus(AvailabilityStatusType status)
        {
            if (deviceImage != null)
            {
                deviceImage.Opacity = status == AvailabilityStatusType.Connected ? 1.0 : 0.5;
            }
        }

        public void CreateIconImage(string iconPathResource, Binding iconTextBinding, Binding iconStatusTextBinding, Binding isPanelVisibleBinding = null)
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal, DataContext = IsViewEnabledProperty };
            panel.Children.Add(new Image { Source = ImageFor(iconPathResource) });
            var text = GetDetailTextBlock(null);
            text.SetBinding(TextBlock.TextProperty, iconTextBinding);
            panel.Children.Add(text);
            var status = GetDetailTextBlock(null);
            status.SetBinding(TextBlock.TextProperty, iconStatusTextBinding);
            panel.Children.Add(status);
            if (isPanelVisibleBinding != null)
            {
                panel.SetBinding(UIElement.VisibilityProperty, isPanelVisibleBinding);
            }
            view.IconImageListPanel.Children.Add(panel);
        }

        public TextBlock GetDetailTextBlock(string style, int row = 0, int column = 0, int rowSpan = 1, int columnSpan = 1)
        {
            var textBlock = new TextBlock { FlowDirection = GetCurrentFlowDirection() };
            if (!string.IsNullOrEmpty(style) && Application.Current.Resources.Contains(style))
            {
                textBlock.Style = Application.Current.Resources[style] as Style;
            }
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, column);
            Grid.SetRowSpan(textBlock, rowSpan);
            Grid.SetColumnSpan(textBlock, columnSpan);
            return textBlock;
        }

        /// <summary>
        /// Offers the installed apps in the app picker.
        /// </summary>
        public void RebuildAppList()
        {
            var packages = appManager.InstalledApplications == null
                ? new List<IPackage>()
                : appManager.InstalledApplications.OfType<IPackage>().ToList();
            AppPickerProperties.AppPickerAppList = new ObservableCollection<IPackage>(packages);
        }

        public void SetPropertyAction(string propName, string value, string optionValue, ListPickerElement listElement)
        {
            if (!SetDeviceProperty || device == null)
            {
                return;
            }
            string address = new GearAccessory(device).GetBluetoothAddress();
            bool written = service.SetDeviceProperty(address, propName, optionValue);
            Tracer.Trace("set " + propName + "=" + optionValue + " on " + address + ": " + written);
            analytics.LogUserActivity("DeviceSettingChanged", new Dictionary<string, string> { { propName, optionValue } });
        }

        /// <summary>
        /// Stops the demo indications shown on the notification device.
        /// </summary>
        public void CancelDemo()
        {
            var notificationDevice = NotificationDevice;
            if (notificationDevice != null && notificationDevice.IsDemoActive)
            {
                notificationDevice.IsDemoActive = false;
                notificationDevice.IsBatteryLowActive = false;
                notificationDevice.IsApplicationNotificationActive = false;
            }
        }

        /// <summary>
        /// Puts the app chosen from the installed apps in the given notification slot.
        /// </summary>
        public void SetAppNotification(string slotId, IAppNotifications app)
        {
            var notification = new AppNotifications { IdHash = slotId, ProductID = app.ProductID, Name = app.Name, ImagePath = app.ImagePath };
            AppNotificationChanged(notification);
        }

        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                notificationDeviceMutex.Dispose();
            }
        }

        private void CreateChoiceUI(Property property, ICapability capability)
        {
            var helper = new BindingPropertyHelper { Name = property.PropertyName, Choices = property.Choices };
            string current = null;
            if (capability != null && capability.Properties != null)
            {
                capability.Properties.TryGetValue(property.PropertyName, out current);
            }
            SetDeviceProperty = false;
            if (!string.IsNullOrEmpty(current))
            {
                helper.PropertyValue = current;
            }
            SetDeviceProperty = true;
            BindingProperties.Add(helper);
            BindingProperty = helper;

            var content = new ListPickerContent(this) { ListPickerPropertyName = property.PropertyName };
            content.Items = property.Choices.Select(c => new ListPickerElement(content) { ChoiceSelected = c }).ToList();
            var picker = new ListPicker
            {
                Name = property.PropertyName,
                Header = Translator.Translate(property.Description),
                ItemsSource = content.Items,
                ItemTemplate = view.ListPickerTemplateItem,
                FlowDirection = GetCurrentFlowDirection()
            };
            content.ListPicker = picker;
            if (helper.BoundIndex >= 0)
            {
                picker.SelectedIndex = helper.BoundIndex;
            }
            picker.SelectionChanged += (s, e) =>
            {
                int index = picker.SelectedIndex;
                if (index < 0 || index >= content.Items.Count || index == helper.BoundIndex)
                {
                    return;
                }
                helper.BoundIndex = index;
                ListPickerElement element = content.Items[index];
                SetPropertyAction(property.PropertyName, element.ItemText, element.ChoiceSelected.OptionValue.ToString(), element);
            };
            property.UIControl = picker;
            view.SettingsListPanel.Children.Add(picker);
        }

        private void CreateToggleUI(Property property)
        {
            var toggle = new ToggleSwitch
            {
                Name = property.CtrlToggle.ID,
                Header = Translator.Translate(property.Description),
                IsChecked = ToggleValue(property.CtrlToggle.ID)
            };
            property.UIControl = toggle;
            toggleProperties.Add(property);
            ToggleCrtlChanged(property);
            view.SettingsListPanel.Children.Add(toggle);
        }

        private void CreateTimeUI(Property property)
        {
            bool isStart = property.TimeChoice.TimeChoiceId == 0;
            var picker = new TimePicker
            {
                Name = property.PropertyName ?? ("Time" + property.TimeChoice.TimeChoiceId),
                Header = Translator.Translate(property.Description)
            };
            if (NotificationDevice != null)
            {
                picker.Value = DateTime.Today + (isStart ? NotificationDevice.NightModeStartTime : NotificationDevice.NightModeEndTime);
            }
            picker.ValueChanged += async (s, e) =>
            {
                if (NotificationDevice != null && picker.Value.HasValue)
                {
                    await NotificationDevice.SetNightModeAsync(picker.Value.Value.TimeOfDay, isStart ? TimeType.StartTime : TimeType.EndTime);
                }
            };
            property.UIControl = picker;
            view.SettingsListPanel.Children.Add(picker);
        }

        private bool ToggleValue(string id)
        {
            var notificationDevice = NotificationDevice;
            if (notificationDevice == null)
            {
                return false;
            }
            switch (id)
            {
                case "NotifyCtrl":
                    return notificationDevice.IsNotificationStatusEnabled;
                case "BatteryNotifyCtrl":
                    return notificationDevice.IsBatteryNotificationStatusEnabled;
                case "NightCtrl":
                    return notificationDevice.IsNightModeEnabled;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Enables the controls that depend on the toggle (their CtrlToggleDependency names it).
        /// </summary>
        private void SetToggleSwitchEnable(Property property)
        {
            SetDependentsEnabled(property.CtrlToggle.ID, true);
        }

        private void SetToggleSwitchDisable(Property property)
        {
            SetDependentsEnabled(property.CtrlToggle.ID, false);
        }

        private void SetDependentsEnabled(string toggleId, bool enabled)
        {
            foreach (var child in view.SettingsListPanel.Children.OfType<Control>())
            {
                var dependent = toggleProperties.FirstOrDefault(p => p.UIControl == child && p.CtrlToggleDependency != null && p.CtrlToggleDependency.CtrlToggleID == toggleId);
                if (dependent != null)
                {
                    child.IsEnabled = enabled;
                }
            }
        }

        private async void SetNotificationNightModeStatus(bool enabled)
        {
            if (NotificationDevice != null && notificationDeviceMutex.WaitOne(MAX_DEVICE_COMMUNICATION_WAIT_TIME))
            {
                try
                {
                    await NotificationDevice.SetNightModeStatusAsync(enabled);
                }
                catch
                {
                }
                notificationDeviceMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Shows the texts and controls that fit the notification device's current settings.
        /// </summary>
        private void UpdateVisibilities()
        {
            var notificationDevice = NotificationDevice;
            bool hasDevice = notificationDevice != null;
            bool appNotifications = hasDevice && notificationDevice.IsNotificationStatusEnabled;
            bool nightMode = hasDevice && notificationDevice.IsNightModeEnabled;
            IsViewEnabledProperty.NotificationToggleVisibility = hasDevice ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.AppNotificationToggleVisibility = hasDevice ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.BatteryNotificationToggleVisibility = hasDevice ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.NightModeToggleVisibility = hasDevice ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.MessageOnTextVisibility = appNotifications ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.MessageOffTextVisibility = hasDevice && !appNotifications ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.AppSelectionStackVisibility = appNotifications ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.SelectAppPickerVisibility = appNotifications ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.TimePickerVisibility = nightMode ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.NightModeTextVisibility = nightMode ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.LightOffTextVisibility = hasDevice && notificationDevice.NotificationIndicatorLevel == 0 ? Visibility.Visible : Visibility.Collapsed;
            IsViewEnabledProperty.DemoControlVisibility = hasDevice ? Visibility.Visible : Visibility.Collapsed;
        }

        private TextBlock GetLabel(string text, string color, Style style)
        {
            var label = new TextBlock { Text = text, FlowDirection = GetCurrentFlowDirection() };
            if (style != null)
            {
                label.Style = style;
            }
            if (!string.IsNullOrEmpty(color) && color.StartsWith("#") && color.Length == 7)
            {
                byte r = Convert.ToByte(color.Substring(1, 2), 16), g = Convert.ToByte(color.Substring(3, 2), 16), b = Convert.ToByte(color.Substring(5, 2), 16);
                label.Foreground = new SolidColorBrush(Color.FromArgb(255, r, g, b));
            }
            return label;
        }

        private void OpenExternal(ExternAction action)
        {
            if (action == null || string.IsNullOrEmpty(action.ExternActionValue))
            {
                return;
            }
            Uri uri;
            if (Uri.TryCreate(action.ExternActionValue, UriKind.Absolute, out uri))
            {
                launcher.LaunchUriAsync(uri);
            }
        }

        private static BitmapImage ImageFor(string resource)
        {
            if (string.IsNullOrEmpty(resource))
            {
                return null;
            }
            return new BitmapImage(new Uri("/Assets/Devices/" + resource + ".png", UriKind.Relative));
        }
    }
}
