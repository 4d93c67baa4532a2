/*
 * Code-behind for a notification picker list. Initialize binds the view model and subscribes to
 * changes in its Items, so a Reset scrolls the list back to the top. Dispose removes that handler.
 * A tap on a TextBlock passes its Tag string to the view model's ItemSelected.
 */
using System.Windows.Controls;
using Nokia.DeviceHub.WirelessChargingPlate.ViewModels;

namespace Nokia.DeviceHub.WirelessChargingPlate.UserControls
{
    public partial class NotificationPickerControl
    {
        private NotificationPickerViewModel _viewModel;

        public NotificationPickerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before Dispose or any tap, because both use _viewModel.
        /// </summary>
        public void Initialize(NotificationPickerViewModel viewModel)
        {
            DataContext = viewModel;
            _viewModel = viewModel;
            _viewModel.Items.CollectionChanged += OnCollectionChanged;
        }

        public void Dispose()
        {
            _viewModel.Items.CollectionChanged -= OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                ScrollViewer.ScrollToVerticalOffset(0);
            }
        }

        private void OnItemTap(object sender, System.Windows.Input.GestureEventArgs gestureEventArgs)
        {
            // Taps from any sender other than a TextBlock are ignored.
            if ((sender as TextBlock) == null)
            {
                return;
            }

            _viewModel.ItemSelected((sender as TextBlock).Tag as string);
        }
    }
}
