/*
 * Lets the user pick a light brightness level from a ListPicker and raises OnBrightnessChanged
 * with the new value. The Brightness property links the two directions. Code that sets it raises
 * the event and moves the picker to the item whose Tag holds that number. A picker selection is
 * mapped by item name to an IndicatorColorIntensityType value and written back through Brightness.
 * Because the setter acts only when the value changes, a selection caused by the setter itself
 * does not raise the event a second time when the mapped value matches.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace Nokia.DeviceHub.WirelessChargingPlate.UserControls
{
    public partial class LightBrightnessControl
    {
        /// <summary>
        /// Starting at -1 means the first assignment of any other value, for example 0, counts as a
        /// change and raises the event.
        /// </summary>
        private int _brightness = -1;

        public LightBrightnessControl()
        {
            InitializeComponent();
            DataContext = this;
        }

        public event EventHandler<BrightnessEventArgs> OnBrightnessChanged;

        public delegate void BrightnessChanged(object sender, EventArgs e);

        public ListPickerItem CurrentItem
        {
            get { return ListPicker.SelectedItem as ListPickerItem; }
            // Changing the picker's selection raises its SelectionChanged event.
            set { ListPicker.SelectedItem = value; }
        }

        public int Brightness
        {
            get { return _brightness; }
            set
            {
                if (_brightness != value)
                {
                    _brightness = value;
                    if (OnBrightnessChanged != null)
                    {
                        // Handlers run before the picker selection is moved to the matching item.
                        OnBrightnessChanged(this, new BrightnessEventArgs(value));
                    }

                    // Every item's Tag must parse as an int; a value with no matching Tag is
                    // stored but leaves the selection unchanged. While the control is still being
                    // loaded (the picker selects its first item) there is no picker field yet.
                    var item = ListPicker == null ? null : ListPicker.Items.FirstOrDefault(i => int.Parse(((i as ListPickerItem).Tag as string)) == value) as ListPickerItem;
                    if (item != null)
                    {
                        CurrentItem = item;
                    }
                }
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listPicker = sender as ListPicker;
            if (listPicker == null) return;
            var item = listPicker.SelectedItem as ListPickerItem;
            if (item == null) return;
            int newBrightness = _brightness;
            // The mapping uses the item's Name, not its Tag. A name outside these four leaves
            // newBrightness at the current value, so the assignment below does nothing.
            switch (item.Name)
            {
                case "High":
                    newBrightness = (int)IndicatorColorIntensityType.High;
                    break;
                case "Medium":
                    newBrightness = (int)IndicatorColorIntensityType.Medium;
                    break;
                case "Low":
                    newBrightness = (int)IndicatorColorIntensityType.Low;
                    break;
                case "Off":
                    newBrightness = (int)IndicatorColorIntensityType.Off;
                    break;
            }
            Brightness = newBrightness;
        }
    }

    /// <summary>
    /// Carries the new brightness value to OnBrightnessChanged handlers. The private setter keeps
    /// it fixed after construction.
    /// </summary>
    public class BrightnessEventArgs : System.EventArgs
    {
        public BrightnessEventArgs(int value)
        {
            Brightness = value;
        }

        public int Brightness { get; private set; }
    }
}
