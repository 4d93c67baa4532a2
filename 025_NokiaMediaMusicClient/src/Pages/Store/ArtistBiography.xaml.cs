/*
 * Artist biography page: on each arrival it copies the artistName query value into the view model
 * when present, and restores tombstoned state only on back navigation.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Windows.Navigation;

#endregion

namespace Nokia.Media.MusicClient.Pages.Store
{
    public partial class ArtistBiography
    {
        private const string ArtistNameKey = "artistName";

        public ArtistBiography()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            var query = NavigationContext.QueryString;
            // When the key is absent, the view model keeps whatever ArtistName it already held.
            if (query.ContainsKey(ArtistNameKey))
            {
                ViewModel.ArtistName = query[ArtistNameKey];
            }

            if (e.NavigationMode == NavigationMode.Back)
            {
                ViewModel.RestoreFromTombstoneState();
            }
        }
    }
}
