/*
 * Shows notifications as a list of buttons and reports clicks to the host through the
 * OnItemClicked callback. Assigning ItemSource rebuilds the Items collection, giving each
 * ImageButtonData a click action that passes the notification's IdHash, parsed as an int, and its
 * ProductID. OnButtonClick finds the clicked item through the button's DataContext and runs that
 * action. Changes to the control's enabled state are copied onto the items already in the list.
 * Header and HeaderStyle are dependency properties for a header text and its style.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Nokia.DeviceHub.Models;
using Nokia.DeviceHub.WirelessChargingPlate.ViewModels;

namespace Nokia.DeviceHub.WirelessChargingPlate.UserControls
{
    public partial class ApplicationNotificationList : UserControl
    {
        private IList<IAppNotifications> _itemSource;

        public ApplicationNotificationList()
        {
            // Items is created before InitializeComponent, so the collection exists while the
            // markup loads.
            Items = new ObservableCollection<ImageButtonData>();
            InitializeComponent();
            IsEnabledChanged += ApplicationNotificationList_IsEnabledChanged;
            // Bindings with no explicit source resolve against this control's own properties.
            DataContext = this;
        }

        void ApplicationNotificationList_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            foreach (var item in this.Items)
            {
                item.IsEnabled = IsEnabled;
            }
        }

        public IList<IAppNotifications> ItemSource
        {
            get { return _itemSource; }
            set
            {
                _itemSource = value;
                Items.Clear();
                // Each assignment replaces every item, and a null list throws here after Items has
                // been cleared.
                foreach (var item in value)
                {
                    if (item.ProductID == "0")
                    {
                        // A ProductID of "0" gets a default ImageButtonData that does not take the
                        // notification's data.
                        Items.Add(new ImageButtonData { OnClickedAction = () => OnItemClicked(Int32.Parse(item.IdHash), item.ProductID) });
                    }
                    else
                    {
                        // IdHash is parsed only when the button is clicked, so a non-numeric
                        // IdHash throws on the click and not here.
                        Items.Add(new ImageButtonData(item) { OnClickedAction = () => OnItemClicked(Int32.Parse(item.IdHash), item.ProductID) });
                    }
                }
            }
        }

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof (string), typeof (ApplicationNotificationList), new PropertyMetadata(""));
        public static readonly DependencyProperty HeaderStyleProperty = DependencyProperty.Register("HeaderStyle", typeof (Style), typeof (ApplicationNotificationList), new PropertyMetadata(null));

        public string Header
        {
            get { return (string) GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public Style HeaderStyle
        {
            get { return (Style) GetValue(HeaderStyleProperty); }
            set { SetValue(HeaderStyleProperty, value); }
        }

        public ObservableCollection<ImageButtonData> Items { get; set; }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button == null) return;
            // The button's DataContext is the ImageButtonData it was generated for, and clicks
            // from other senders are ignored.
            var data = button.DataContext as ImageButtonData;
            if (data == null) return;
            if (data.OnClickedAction != null)
            {
                data.OnClickedAction();
            }
        }

        /// <summary>
        /// This is read when an item is clicked, so it may be set before or after ItemSource but
        /// must be set before any click.
        /// </summary>
        public Action<int, string> OnItemClicked;
    }
}
