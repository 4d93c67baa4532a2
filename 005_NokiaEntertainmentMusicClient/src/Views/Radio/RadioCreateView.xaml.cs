/*
 * Drives the search-and-pick view for creating a radio mix. Text typed in the search box becomes
 * the view model's SearchTerm, and Enter adds the exact match. Grid selection changes become
 * ArtistSelected or ArtistUnselected commands, one per item. Tapping outside dismisses the mix. In
 * design mode, a DesignModeCreateRadioViewModel supplies the data, and the CreatePanelSearchBox
 * regains keyboard focus whenever the VisibleCreateState visual state becomes current.
 */
namespace Nokia.Entertainment.Music.Client.Views.Radio
{
    using Nokia.Entertainment.Music.Client.ViewModels.Radio;
    using Nokia.Entertainment.Music.Client.UserControls;
    using Windows.ApplicationModel;
    using Windows.System;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;
    using Music.Client.DependencyInjection;

    sealed partial class RadioCreateView : MusicUserControl
    {
        private CreateRadioViewModel _viewModel;

        protected override void LoadedControl()
        {
            InitializeComponent();
            if (DesignMode.DesignModeEnabled)
            {
                // The design-time model keeps the designer populated. The method returns before
                // the shared view model is fetched.
                DataContext = new DesignModeCreateRadioViewModel();
                return;
            }
            _viewModel = Kernel_CreateRadioViewModel.Get();
            DataContext = _viewModel;
        }

        private void OnVisibleStatesCurrentStateChanged(object sender, VisualStateChangedEventArgs e)
        {
            // State changes other than VisibleCreateState are ignored.
            if (e.NewState.Name == "VisibleCreateState")
            {
                // Workaround: first clear focus to have the watermark reset
                CreatePanelSearchBox.Focus(FocusState.Programmatic);
                CreatePanelSearchBox.Focus(FocusState.Keyboard);
                return;
            }
        }

        protected override void AttachEventHandlers()
        {
            VisibleStates.CurrentStateChanged += OnVisibleStatesCurrentStateChanged;
        }

        protected override void RemoveEventHandlers()
        {
            VisibleStates.CurrentStateChanged -= OnVisibleStatesCurrentStateChanged;
        }

        private void OnSearchTermTextChanged(object sender, TextChangedEventArgs e)
        {
            // The full box text is pushed on every change, with no delay or batching here.
            _viewModel.SearchTerm = CreatePanelSearchBox.Text;
        }

        private void OutsideTapped(object sender, RoutedEventArgs e)
        {
            // The command is executed with a null parameter.
            _viewModel.DismissMixCommand.Execute(null);
        }

        private void OnGridViewSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change that adds and removes items runs one command per item, added items first,
            // then removed ones.
            foreach (var item in e.AddedItems)
            {
                _viewModel.ArtistSelected.Execute(item);
            }
            foreach (var item in e.RemovedItems)
            {
                _viewModel.ArtistUnselected.Execute(item);
            }
        }

        private void OnCreatePanelSearchBoxKeyUp(object sender, KeyRoutedEventArgs e)
        {
            // Enter key has been pressed, select the first exact match
            if (e.Key == VirtualKey.Enter)
            {
                // Other keys are ignored. The view model decides what counts as the exact match.
                _viewModel.AddExactMatch();
            }
        }
    }
}
