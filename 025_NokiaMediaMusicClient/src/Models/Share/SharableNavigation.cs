/*
 * Opens the share page for an item, storing the item on the locator's share view model before
 * navigating there.
 */
using System;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Utilities.Phone.Navigation;

namespace Nokia.Media.MusicClient.Models.Share
{
    [CoverageExclude]
    public sealed class SharableNavigation : ISharableNavigation
    {
        #region Injected Dependencies

        [Inject]
        public INavigationModel Navigation { private get; set; }

        #endregion Injected Dependencies

        public void NavigateTo(ISharable sharable)
        {
            if (sharable == null)
            {
                throw new ArgumentNullException("sharable");
            }

            // The item is handed over through the shared view model instance, not through the
            // navigation URI.
            var share = ViewModelLocator.ShareViewModel;
            share.ShareItem = sharable;

            Navigation.NavigateTo(@"/Pages/Share/Share.xaml");
        }
    }
}
