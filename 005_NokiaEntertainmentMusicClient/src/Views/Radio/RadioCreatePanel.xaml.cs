/*
 * Shows the station grid for creating a radio mix, bound to the CreateRadioViewModel from
 * Kernel_CreateRadioViewModel. Clicks and selections are forwarded to that model, except for the
 * CreateRadioAddButtonPlaceholder item, which is never sent to StationSelectedCommand and is
 * deselected as soon as it gets selected. Each attach of event handlers also reloads the model's
 * data, and its ClearSelections event empties the grid's selection.
 */
namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;
    using Nokia.Entertainment.Music.Client.UserControls;
    using Windows.ApplicationModel;
    using Windows.UI.Xaml.Controls;
    using WinRTXamlToolkit.AwaitableUI;
    using WinRTXamlToolkit.Controls.Extensions;

    sealed partial class RadioCreatePanel :  MusicUserControl
    {
        private CreateRadioViewModel _viewModel;

        protected override void LoadedControl()
        {
            InitializeComponent();

            // In design mode the method returns before any view model is fetched, so DataContext
            // stays unset.
            if (DesignMode.DesignModeEnabled)
            {
                return;
            }

            _viewModel = Music.Client.DependencyInjection.Kernel_CreateRadioViewModel.Get();

            DataContext = _viewModel;
        }

        protected override void AttachEventHandlers()
        {
            _viewModel.ClearSelections += OnClearSelections;
            // LoadData runs after the subscription, so a ClearSelections raised while loading
            // reaches this control.
            _viewModel.LoadData();
        }

        protected override void RemoveEventHandlers()
        {
            _viewModel.ClearSelections -= OnClearSelections;
        }

        private void OnClearSelections()
        {
            // Only the first GridView found under Content is cleared. If there is none, nothing
            // happens.
            var grid = this.Content.GetFirstDescendantOfType<GridView>();
            if (grid != null)
            {
                grid.SelectedItems.Clear();
            }
        }

        private void GridViewItemClick(object sender, ItemClickEventArgs e)
        {
            // Clicks on the add-button placeholder are ignored.
            if (e.ClickedItem is CreateRadioViewModel.CreateRadioAddButtonPlaceholder)
            {
                return;
            }

            _viewModel.StationSelectedCommand.Execute(e.ClickedItem);
        }

        private void StationSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var grid = sender as GridView;
            foreach (var item in e.AddedItems)
            {
                // The placeholder is taken out of SelectedItems so it never stays selected. Real
                // stations are marked IsSelected instead.
                if (item is CreateRadioViewModel.CreateRadioAddButtonPlaceholder)
                {
                    if (grid != null)
                    {
                        grid.SelectedItems.Remove(item);
                    }
                }
                else
                {
                    ((ObservableRadioStation)item).IsSelected = true;
                }
            }
            foreach (var item in e.RemovedItems)
            {
                ((ObservableRadioStation)item).IsSelected = false;
            }
        }
    }
}
