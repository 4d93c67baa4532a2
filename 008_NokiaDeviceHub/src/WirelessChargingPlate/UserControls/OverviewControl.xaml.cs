/*
 * Code-behind for the overview view: Initialize binds the view model, and a tap on the last-seen
 * panel calls its LastSeenTappedAction.
 */
using Nokia.DeviceHub.WirelessChargingPlate.ViewModels;
using System.Windows.Input;

namespace Nokia.DeviceHub.WirelessChargingPlate.UserControls
{
    public partial class OverviewControl
    {
        private OverviewControlViewModel _viewModel;

        public OverviewControl()
        {
            InitializeComponent();
        }

        public void Initialize(OverviewControlViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
        }

        /// <summary>
        /// Needs Initialize to have run first, or _viewModel is null.
        /// </summary>
        private void LastSeenStackPanel_OnTap(object sender, GestureEventArgs e)
        {
            _viewModel.LastSeenTappedAction();
        }
    }
}
