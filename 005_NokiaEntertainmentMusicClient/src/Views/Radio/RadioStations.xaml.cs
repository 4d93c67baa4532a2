using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Music.Features.Navigation;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    /// <summary>
    /// The mixes page: the mixes of a mix group (chosen by id, e.g. from the home hub or an app
    /// link); tapping one plays it.
    /// </summary>
    internal sealed partial class RadioStations : RadioStationsTypeDef
    {
        private RadioStationsViewModel _viewModel;

        public RadioStations()
        {
            InitializeComponent();
        }

        protected override RadioStationsViewModel ViewModel
        {
            get { return _viewModel ?? (_viewModel = Kernel_RadioStationsViewModel.Get()); }
        }

        protected override void LoadDataForView(INavigationParameters parameters)
        {
            DataContext = ViewModel;
            ViewModel.SelectAndLoad(parameters != null ? parameters.TryGetId() : null);
        }

        private void OnStationClick(object sender, ItemClickEventArgs e)
        {
            ViewModel.StationSelectedCommand.Execute(e.ClickedItem);
        }
    }
}
