/*
 * Code-behind for the recently played page, where songs sit at pivot index 0 and mixes at index 1,
 * and their list boxes are bound lazily. SetPanelContext binds only the selected panel's list, and
 * only if that list has no source yet, so each list is filled the first time its panel is shown.
 * On back navigation both lists are cleared and the selected one is rebound at once. The selection
 * handler is attached on arrival and detached on leaving.
 */
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Nokia.Media.MusicClient.Pages.PlayerHistory
{
    [CoverageExclude]
    public partial class PlayerHistory : PlayerHistoryCore
    {
        public PlayerHistory()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            this.RecentlyPlayedPivot.SelectionChanged -= this.RecentlyPlayedPivotSelectionChanged;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Only back navigation clears and rebinds; any other arrival binds lists through the
            // selection handler.
            if (e.NavigationMode == NavigationMode.Back)
            {
                this.OnRemoveDataContexts();
                this.SetPanelContext();
            }

            this.RecentlyPlayedPivot.SelectionChanged += this.RecentlyPlayedPivotSelectionChanged;
        }

        protected override void OnRemoveDataContexts()
        {
            this.SongsListBox.ItemsSource = null;
            this.MixesListBox.ItemsSource = null;
        }

        private void RecentlyPlayedPivotSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetPanelContext();
        }

        private void SetPanelContext()
        {
            switch (this.RecentlyPlayedPivot.SelectedIndex)
            {
                case 0:
                    if (this.SongsListBox.ItemsSource == null)
                    {
                        this.SongsListBox.ItemsSource = this.ViewModel.RecentTracks;
                    }
                    break;
                case 1:
                    if (this.MixesListBox.ItemsSource == null)
                    {
                        this.MixesListBox.ItemsSource = this.ViewModel.RecentRadioStations;
                    }
                    break;
                // Any other index binds nothing.
                default:
                    break;
            }
        }
    }
}
