/*
 * Share page: on each arrival it restores the view model from tombstone state, and if no ShareItem
 * is left afterwards it goes straight back to the previous page.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Windows.Navigation;
using Nokia.Media.MusicClient.ViewModels.Share;

#endregion

namespace Nokia.Media.MusicClient.Pages.Share
{
    public partial class Share
    {
        public Share()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            ViewModel.RestoreFromTombstoneState();

            if (ViewModel.ShareItem == null)
            {
                NavigationService.GoBack();
            }
        }
    }
}
