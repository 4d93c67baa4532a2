/*
 * Declares the live tile notification prompt: asynchronous approval displays for the inbox or a
 * favourite artist, plus allow, reject and a should-display check.
 */
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.LiveTileNotificationPrompt
{
    public interface ILiveTileNotificationPromptSettings
    {
        void AllowLiveTileNotification();

        Task DisplayFavouriteArtistApproval(string artist);

        Task DisplayInboxApproval();

        void RejectPrompt();

        Task<bool> ShouldDisplayFavouriteLiveTileApproval();
    }
}
