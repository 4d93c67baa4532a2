/*
 * Code-behind for the exceptions log page. Tapping the light box or choosing a list item closes
 * the list popup. A non-null selection is handed to the view model's command that loads that
 * exception's details.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace Nokia.Media.MusicClient.Pages.Debugging
{
    using Nokia.Music;

    [CoverageExcludeAttribute]
    public partial class ExceptionsLog
    {
        public ExceptionsLog()
        {
            InitializeComponent();
        }

        private void LightBox_Click(object sender, RoutedEventArgs e)
        {
            this.ListPopup.IsOpen = false;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ListPopup.IsOpen = false;

            var list = sender as ListBox;
            // The cast and null checks skip senders that are not a ListBox and selection changes
            // that leave no item selected.
            if (list != null && list.SelectedItem != null)
            {
                this.ViewModel.LoadExceptionDetailsCommand.Execute(list.SelectedItem);
            }
        }
    }
}
