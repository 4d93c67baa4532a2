using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Radio.History;
using Nokia.Entertainment.Music.Client.UserControls;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    /// <summary>
    /// The tracks the radio played, by mix, newest first (the player's history button opens it: RadioHistoryViewModel);
    /// a track's Buy starts its purchase, a tap on the track opens its details.
    /// </summary>
    internal sealed partial class RadioHistory : MusicUserControl
    {
        private readonly RadioHistoryViewModel _viewModel;

        public RadioHistory()
        {
            InitializeComponent();
            _viewModel = Kernel_RadioHistoryViewModel.Get();
            DataContext = _viewModel;
        }

        protected override void AttachEventHandlers()
        {
        }

        protected override void RemoveEventHandlers()
        {
        }

        protected override void LoadedControl()
        {
        }

        private void HistoryPopup_OnClosed(object sender, object e)
        {
            _viewModel.EventAggregator.Publish(new RadioHistoryClosedEvent());
        }

        private void OnHistoryTrackClick(object sender, ItemClickEventArgs e)
        {
            _viewModel.ShowProductDetails((RadioHistoryItem)e.ClickedItem);
        }
    }
}
