/*
 * Artist tweets page: on every arrival it sets the view model's artist name from the query and
 * starts fetching tweets for the artistId query value.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Windows.Navigation;
using Nokia.Media.MusicClient.ViewModels.Store;

#endregion

namespace Nokia.Media.MusicClient.Pages.Store
{
    public partial class ArtistTweetsList
    {
        private const string ArtistIdKey = "artistId";
        private const string ArtistNameKey = "artistName";

        public ArtistTweetsList()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            var query = NavigationContext.QueryString;
            // A missing key sets ArtistName to null instead of keeping the old value, and
            // GetTweetsAsync is still called, with a null id when artistId is absent.
            ViewModel.ArtistName = query.ContainsKey(ArtistNameKey) ? query[ArtistNameKey] : null;
            string artistId = query.ContainsKey(ArtistIdKey) ? query[ArtistIdKey] : null;
            ViewModel.GetTweetsAsync(artistId);
        }
    }
}
