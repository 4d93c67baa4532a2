/*
 * Supplies the bindable helper types and UI-building steps that the device details handler uses to
 * show and edit accessory properties. Picker helpers hold lists and selections, and the view-state
 * helper carries visibility flags and status texts for the page. BindingPropertyHelper keeps a
 * choice index, the selected choice and a string value in step with each other. A tap on a
 * ListPickerElement runs its command, which calls the owning ListPickerContent, which passes the
 * property name, text, option value and element to an ISelectedPropertyAction. CreateButtonUI adds
 * labelled buttons to the view's redirect panel, and GetCurrentFlowDirection reads the layout
 * direction from resources once and caches it in the handler's flowDirection field.
 */
namespace Nokia.DeviceHub.Views.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using Microsoft.Phone.AccessoryManager.AbstractionLayer;
    using Microsoft.Phone.Controls;
    using Models;
    using Models.Implementation;
    using Common;
    using Factory;
    using DeviceHub.Utils;
    using ContentProviders;
    using ContentProviders.DeviceProperties;
    using L10n.Resx;

    public partial class DeviceDetailsUIHandler : DHObject, IDeviceDetailsUIHandler, ISelectedPropertyAction, IDisposable
    {
        /// <summary>
        /// Bindable model for an app picker: the list of candidate packages, the current selection,
        /// and a button-enabled flag worked out from that selection.
        /// </summary>
        public class AppPickerPropertiesHelper : DHObject
        {
            private IPackage selectedPackage;

            public IPackage SelectedPackage
            {
                get { return this.selectedPackage; }
                set
                {
                    // IsButtonEnabled has no backing field or setter, so it is re-announced here
                    // only when SetProperty reports that the selection really changed.
                    if (this.SetProperty(ref this.selectedPackage, value))
                    {
                        this.NotifyPropertyChanged(() => this.IsButtonEnabled);
                    }
                }
            }

            private ObservableCollection<IPackage> appPickerAppList;
            public ObservableCollection<IPackage> AppPickerAppList
            {
                get
                {
                    // Created on first read so bindings get an empty collection instead of null; a
                    // later assignment through the setter replaces this instance.
                    if (this.appPickerAppList == null)
                    {
                        this.appPickerAppList = new ObservableCollection<IPackage>();
                    }

                    return this.appPickerAppList;
                }

                set
                {
                    this.SetProperty(ref this.appPickerAppList, value);
                }
            }

            public bool IsButtonEnabled
            {
                get
                {
                    // True only for a DHPackage selection; null or any other IPackage
                    // implementation gives false.
                    return (this.selectedPackage is DHPackage);
                }
            }
        }

        /// <summary>
        /// Flat bag of bindable state for the details page. Every setter goes through SetProperty
        /// so bound controls refresh. Each Visibility field starts at the enum default,
        /// Visibility.Visible, until the handler assigns it, and each string starts as null.
        /// </summary>
        public class ViewEnabledBindingProperty : DHObject
        {
            private bool isEnabled;
            public bool IsEnabled
            {
                get { return this.isEnabled; }
                set { this.SetProperty(ref this.isEnabled, value); }
            }

            private Visibility notEnabledTextVisibility;
            public Visibility NotEnabledTextVisibility
            {
                get { return this.notEnabledTextVisibility; }
                set { this.SetProperty(ref this.notEnabledTextVisibility, value); }
            }

            private Visibility restartInfoTextVisibility;
            public Visibility RestartInfoTextVisibility
            {
                get { return this.restartInfoTextVisibility; }
                set { this.SetProperty(ref this.restartInfoTextVisibility, value); }
            }

            private Visibility messageOnTextVisibility;
            public Visibility MessageOnTextVisibility
            {
                get { return this.messageOnTextVisibility; }
                set { this.SetProperty(ref this.messageOnTextVisibility, value); }
            }

            private Visibility selectAppPickerVisibility;
            public Visibility SelectAppPickerVisibility
            {
                get { return this.selectAppPickerVisibility; }
                set { this.SetProperty(ref this.selectAppPickerVisibility, value); }
            }

            private Visibility appSelectionStackVisibility;
            public Visibility AppSelectionStackVisibility
            {
                get { return this.appSelectionStackVisibility; }
                set { this.SetProperty(ref this.appSelectionStackVisibility, value); }
            }

            private Visibility timePickerVisibility;
            public Visibility TimePickerVisibility
            {
                get { return this.timePickerVisibility; }
                set { this.SetProperty(ref this.timePickerVisibility, value); }
            }

            private Visibility messageOffTextVisibility;
            public Visibility MessageOffTextVisibility
            {
                get { return this.messageOffTextVisibility; }
                set { this.SetProperty(ref this.messageOffTextVisibility, value); }
            }

            private Visibility isPlayBackPanelVisible;
            public Visibility IsPlayBackPanelVisible
            {
                get { return this.isPlayBackPanelVisible; }
                set { this.SetProperty(ref this.isPlayBackPanelVisible, value); }
            }

            private Visibility notificationToggleVisibility;
            public Visibility NotificationToggleVisibility
            {
                get { return this.notificationToggleVisibility; }
                set { this.SetProperty(ref this.notificationToggleVisibility, value); }
            }

            private Visibility appNotificationToggleVisibility;
            public Visibility AppNotificationToggleVisibility
            {
                get { return this.appNotificationToggleVisibility; }
                set { this.SetProperty(ref this.appNotificationToggleVisibility, value); }
            }

            private Visibility batteryNotificationToggleVisibility;
            public Visibility BatteryNotificationToggleVisibility
            {
                get { return this.batteryNotificationToggleVisibility; }
                set { this.SetProperty(ref this.batteryNotificationToggleVisibility, value); }
            }

            private Visibility nightModeToggleVisibility;
            public Visibility NightModeToggleVisibility
            {
                get { return this.nightModeToggleVisibility; }
                set { this.SetProperty(ref this.nightModeToggleVisibility, value); }
            }

            private Visibility nightModeTextVisibility;
            public Visibility NightModeTextVisibility
            {
                get { return this.nightModeTextVisibility; }
                set { this.SetProperty(ref this.nightModeTextVisibility, value); }
            }

            private Visibility demoControlVisibility;
            public Visibility DemoControlVisibility
            {
                get { return this.demoControlVisibility; }
                set { this.SetProperty(ref this.demoControlVisibility, value); }
            }

            private Visibility lightOffTextVisibility;
            public Visibility LightOffTextVisibility
            {
                get { return this.lightOffTextVisibility; }
                set { this.SetProperty(ref this.lightOffTextVisibility, value); }
            }

            private string playBackTimeStatusText;
            public string PlayBackTimeStatusText
            {
                get { return this.playBackTimeStatusText; }
                set { this.SetProperty(ref this.playBackTimeStatusText, value); }
            }

            private string talkTimeText;
            public string TalkTimeText
            {
                get { return this.talkTimeText; }
                set { this.SetProperty(ref this.talkTimeText, value); }
            }

            private string talkTimeStatusText;
            public string TalkTimeStatusText
            {
                get { return this.talkTimeStatusText; }
                set { this.SetProperty(ref this.talkTimeStatusText, value); }
            }

            private string playBackTimeText;
            public string PlayBackTimeText
            {
                get { return this.playBackTimeText; }
                set { this.SetProperty(ref this.playBackTimeText, value); }
            }

            private string batteryStatusText;
            public string BatteryStatusText
            {
                get { return this.batteryStatusText; }
                set { this.SetProperty(ref this.batteryStatusText, value); }
            }

            private string batteryText;
            public string BatteryText
            {
                get { return this.batteryText; }
                set { this.SetProperty(ref this.batteryText, value); }
            }
        }

        /// <summary>
        /// Holds the notification list and current selection for an app notification picker. Unlike
        /// AppPickerPropertiesHelper, the list is not created lazily and reads as null until it is
        /// assigned.
        /// </summary>
        public class AppNotificationPickerPropertiesHelper : DHObject
        {
            private IAppNotifications selectedNotification;

            public IAppNotifications SelectedNotification
            {
                get { return this.selectedNotification; }
                set { this.SetProperty(ref this.selectedNotification, value); }
            }

            private ObservableCollection<IAppNotifications> appNotificationsList;
            public ObservableCollection<IAppNotifications> AppNotificationsList
            {
                get { return this.appNotificationsList; }
                set { this.SetProperty(ref this.appNotificationsList, value); }
            }
        }

        /// <summary>
        /// Bindable state for one on/off setting: its flag, the text shown for that state, and the
        /// property name it stands for.
        /// </summary>
        public class TogglePropertyHelper : DHObject
        {
            private bool toggleState;
            public bool ToggleState
            {
                get { return this.toggleState; }
                set { this.SetProperty(ref this.toggleState, value); }
            }

            private string toggleStateText;
            public string ToggleStateText
            {
                get { return this.toggleStateText; }
                set { this.SetProperty(ref this.toggleStateText, value); }
            }

            private string togglePropertyName;
            public string TogglePropertyName
            {
                get { return this.togglePropertyName; }
                set { this.SetProperty(ref this.togglePropertyName, value); }
            }
        }

        /// <summary>
        /// Links one device property to a list of Choice options, keeping BoundIndex,
        /// SelectedChoise and PropertyValue consistent whichever side is set.
        /// </summary>
        public class BindingPropertyHelper : DHObject
        {
            /// <summary>
            /// -1 means nothing is selected yet, so a first assignment of index 0 still counts as a
            /// change and fills the choice and value.
            /// </summary>
            private int index = -1;

            public Binding Binding { get; set; }

            private string name;
            public string Name
            {
                get { return this.name; }
                set { this.name = value; }
            }

            /// <summary>
            /// Plain field with no change notification; BoundIndex writes it directly so the
            /// PropertyValue setter's lookup is not re-entered.
            /// </summary>
            private string propertyValue;

            private List<Choice> choices;
            public List<Choice> Choices
            {
                get { return this.choices; }
                set { this.choices = value; }
            }

            private Choice selectedChoice;
            public Choice SelectedChoise
            {
                get
                {
                    return this.selectedChoice;
                }

                // Private setter: only BoundIndex changes the selected choice, so it always
                // matches Choices at the bound index.
                private set
                {
                    this.SetProperty(ref this.selectedChoice, value);
                }
            }

            public int BoundIndex
            {
                get { return this.index; }
                set
                {
                    // Assigning the current index does nothing. On a change, Choices must already
                    // be set and the index must be in range, or the List indexer throws.
                    if (this.SetProperty(ref this.index, value))
                    {
                        this.SelectedChoise = this.Choices[this.index];
                        // Stores the option value as text, e.g. a choice with OptionValue 3 leaves
                        // PropertyValue as "3".
                        this.propertyValue = this.Choices[this.index].OptionValue.ToString();
                    }
                }
            }

            public string PropertyValue
            {
                get
                {
                    return this.propertyValue;
                }

                set
                {
                    // The same string as before is ignored, so the lookup below only runs for a
                    // new value.
                    if (value != this.propertyValue)
                    {
                        this.propertyValue = value;
                        // The text must parse as an Int32; Convert throws FormatException for
                        // non-numeric text and returns 0 for null. Example: "2" with option values
                        // 0, 1, 2 finds index 2, BoundIndex becomes 2, SelectedChoise becomes
                        // Choices[2], and propertyValue is rewritten as "2".
                        int optionValue = Convert.ToInt32(this.propertyValue);
                        int choiceIndex = this.Choices.FindIndex(c => c.OptionValue == optionValue);
                        if (choiceIndex != -1)
                        {
                            this.BoundIndex = choiceIndex;
                        }
                        else
                        {
                            // With no matching option, the new string is kept but the index and
                            // selected choice keep their previous values, so the three can differ
                            // until a matching value arrives.
                            Tracer.Trace("Index out of bounds for value: " + optionValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Backing model for one ListPicker: its elements, the property name they edit, and the
        /// action that receives a chosen element.
        /// </summary>
        public class ListPickerContent : DHObject, ISelectedItem
        {
            public ListPickerContent(ISelectedPropertyAction action)
            {
                this.SelectedAction = action;
            }

            public ListPicker ListPicker { get; set; }
            public List<ListPickerElement> Items { get; set; }
            public string ListPickerPropertyName { get; set; }

            protected ISelectedPropertyAction SelectedAction { get; set; }

            /// <summary>
            /// Raises a change for Items without replacing the list, e.g. after elements inside it
            /// were changed in place.
            /// </summary>
            public void TriggerItemsChange()
            {
                this.NotifyPropertyChanged(() => this.Items);
            }

            public virtual void ItemSelected(ListPickerElement item)
            {
                // A tap while the picker is closed (Normal mode) only opens it and must not count
                // as a choice; only a tap in Expanded mode is forwarded, and any other mode is
                // ignored.
                if (this.ListPicker.ListPickerMode == ListPickerMode.Normal)
                {
                    return;
                }

                if (this.ListPicker.ListPickerMode == ListPickerMode.Expanded)
                {
                    // Passes the translated item text and the option value as a string, along with
                    // the element itself, so the receiver can update both the device and the UI.
                    this.SelectedAction.SetPropertyAction(this.ListPickerPropertyName, item.ItemText, item.ChoiceSelected.OptionValue.ToString(), item);
                }
            }
        }

        /// <summary>
        /// Strings that begin with "NLN" are treated as resource keys and looked up in
        /// AppResources; any other string is returned unchanged. A null input throws, and
        /// ResourceManager returns null for an unknown key.
        /// </summary>
        public static class Translator
        {
            public static string Translate(string str)
            {
                if (str.StartsWith("NLN"))
                {
                    return AppResources.ResourceManager.GetString(str);
                }

                return str;
            }
        }

        /// <summary>
        /// One row of a ListPicker. Its ItemSelected command sends the tap back to the container
        /// that created it.
        /// </summary>
        public class ListPickerElement : DHObject
        {
            public ListPickerElement(ISelectedItem itemSelected)
            {
                this.ItemContainer = itemSelected;
                // The command is bound to Selected, so a tap in the template calls
                // ItemContainer.ItemSelected with this element.
                this.ItemSelected = new DelegateCommand(this.Selected);
            }

            public ISelectedItem ItemContainer { get; set; }
            public ICommand ItemSelected { get; set; }

            public string ItemText
            {
                get
                {
                    // Text is computed on each read from ChoiceSelected.ToString() and run through
                    // Translator, so ChoiceSelected must be set before the row is shown.
                    return Translator.Translate(this.ChoiceSelected.ToString());
                }
            }

            public Choice ChoiceSelected { get; set; }

            /// <summary>
            /// ItemText has no setter and so cannot notify by itself; callers raise the change here
            /// after ChoiceSelected or the language changes.
            /// </summary>
            public void TriggerUIChange()
            {
                this.NotifyPropertyChanged(() => this.ItemText);
            }

            public void Selected()
            {
                this.ItemContainer.ItemSelected(this);
            }
        }

        /// <summary>
        /// Adds a header label and then a button to the view's redirect panel, in that order.
        /// Styles come from application resources by key, and a missing key leaves the style null.
        /// The button label goes through Translator, so resource keys and plain text both work.
        /// </summary>
        private void CreateButtonUI(string header, string btnLabel, RoutedEventHandler clickEventHandler)
        {  
            TextBlock label = this.GetLabel(header, null, Application.Current.Resources["RedirectButtonHeaderTextBoxStyle"] as Style);
            this.view.RedirectButtonPanelRef.Children.Add(label);
            Button button = new Button();
            button.Content = Translator.Translate(btnLabel);
            button.Style = Application.Current.Resources["SettingsButtonStyle"] as Style;
            // The caller's handler runs on every click; nothing here removes it.
            button.Click += clickEventHandler;
            this.view.RedirectButtonPanelRef.Children.Add(button);
  
        }

        /// <summary>
        /// Works out the layout direction once from the ResourceFlowDirection resource string and
        /// caches it in the nullable flowDirection field, so later calls skip the parse.
        /// </summary>
        private FlowDirection GetCurrentFlowDirection()
        {
            if (this.flowDirection == null)
            {
                try
                {
                    // The resource text must name a FlowDirection member, e.g. "RightToLeft";
                    // Enum.Parse throws on null or on an unknown name.
                    this.flowDirection = (FlowDirection)Enum.Parse(typeof(FlowDirection), AppResources.ResourceFlowDirection);
                    if (this.flowDirection == null)
                    {
                        this.flowDirection = FlowDirection.LeftToRight;
                    }
                }
                catch (Exception)
                {
                    // Any parse failure falls back to LeftToRight, and this fallback is cached
                    // too, so the resource is not read again.
                    this.flowDirection = FlowDirection.LeftToRight;
                }
            }
            // By now the cached field always holds a value, so the cast back to a plain
            // FlowDirection cannot fail.
            return (FlowDirection)this.flowDirection;
        }
    }
}
