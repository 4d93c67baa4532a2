/*
 * Grid view of artist images: on arrival it copies the artistName query value into the view model
 * when present, and restores tombstoned state only when navigating back.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Windows.Navigation;

#endregion

namespace Nokia.Media.MusicClient.Pages.Store
{
    public partial class ArtistImageGalleryGrid
    {
        private const string ArtistNameKey = "artistName";

        public ArtistImageGalleryGrid()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            var query = NavigationContext.QueryString;
            // A missing key leaves the previous ArtistName in place.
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
