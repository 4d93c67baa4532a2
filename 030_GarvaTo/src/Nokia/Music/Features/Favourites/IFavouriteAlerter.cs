using System.Threading.Tasks;

namespace Nokia.Music.Features.Favourites
{
    /// <summary>
    /// Responsible to raise alerts related to Favourites actions
    /// </summary>
    public interface IFavouriteAlerter
    {
        // Possible Failures
        void OnArtistNotFound();
        void OnServiceError();
        void OnLimitedNetworkError();

        // Arist Favourite View raised events
        Task<bool> NeedToShowApprovalPrompt();
        /// <summary>
        /// Shows the approval prompt for the named artist only if it is needed.
        /// </summary>
        Task CheckShowApprovalPrompt(string artistName);

        // Pivot raised events
        void ShowArtistFavouriteChange(string artistName, ArtistRelationshipChangeType artistRelationshipChangeType);
    }
}
