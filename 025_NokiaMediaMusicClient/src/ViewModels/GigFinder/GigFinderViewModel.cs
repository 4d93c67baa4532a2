/*
 * Lists gigs near the given coordinate with no search text, up to 100 at a time. Every time the
 * page is navigated to, the state is reset and the list is reloaded. ClearGigsOnBack returns false
 * for this list.
 */
using Nokia.Music;
using Nokia.Music.Private.Types.Gigs;
using Nokia.Utilities.Phone.Location;
using System;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.ViewModels.GigFinder
{
    public sealed class GigFinderViewModel : GigFinderListViewModelBase
    {
        protected override bool ClearGigsOnBack
        {
            get
            {
                return false;
            }
        }

        #region Protected

        protected override async Task CreateApiCommand(ICoordinate coordinate)
        {
            IMusicClient musicClient = this.MusicApiFactory.Create();
            ListResponse<Gig> gigResponse =
                await
                    musicClient.GetGigsAsync(coordinate.Latitude,
                        coordinate.Longitude,
                        null,
                        100);
            this.OnGigsCommandCompleted(gigResponse);
        }

        protected override void NavigatedToHook()
        {
            base.NavigatedToHook();
            this.ResetState();
            // The load is started without await, so this hook returns before the gigs arrive.
            this.BeginLoadDataAsync();
        }

        #endregion
    }
}
