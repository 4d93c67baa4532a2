using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Types.Preferences;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Account
{
    /// <summary>
    /// Provide access to fundamental user preferences that are stored server-side rather than locally on the device
    /// </summary>
    public interface IUserPreferences: IApiResponseInfo
    {
        /// <summary>
        /// Full list of account preferences
        /// </summary>
        AllPreferences AllPreferences { get; }

        /// <summary>
        /// Determines whether or not live tiles can be used, 
        /// the decision is a combination of whether the app has LiveTile capability or not (AKA 2012 content) and user opt-in,
        /// i.e. <see cref="AllPreferences.LiveTile"/>.  If app has 2012 content no requests are to the service.  
        /// Otherwise the logic is a "read-through"-type caching opertaion for the user preferences response, hence an extra service
        /// call may be required.
        /// </summary>
        /// <returns>Whether or not live tiles can be used by the device</returns>
        Task<bool> CanUseLiveTile();

        /// <summary>
        /// Updates the user's preferences to reflect the app's setting for auto-favourite (AKA "Mix favourite"), this is a two state switch.
        /// </summary>
        /// <param name="value">Whether or not to favourite artists based on music user's listen too
        /// as they listen (passively) to radio</param>
        /// <returns>A continuation promise, result whether or not the setting was successful</returns>
        Task SetAutoFavouritePreference(bool value);
        
        /// <summary>
        /// Sets an individual user preference, there are some cases where we might need to go straight to this level outside of 
        /// the scope of the single/three pane 'view model'
        /// </summary>
        Task SetPushNoticationUserPreference(bool value);

        /// <summary>
        /// Performs a 'read-through' caching scheme refresh of user preferences.  Normall via this service (<see cref="IUserPreferences"/>) this is most
        /// likely called on at application start since we have no opportunity to sense if preferences have changed dynamically since there is no push
        /// notification mechanism for this type of service data.
        /// </summary>
        /// <returns>Task/promise whether or not the user preferences were refersed (or attempted)</returns>
        Task<bool> SyncUserPreferences();
    }
}
