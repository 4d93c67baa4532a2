namespace Nokia.Entertainment.Music.Client.Models.Favourites {
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Nokia.Entertainment.Music.Client.Models.Networking;
    using Nokia.Music;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Private.Types.Relationships;

    /// <summary>
    /// FavouriteChecker  class provides query to check favourite artists list 
    /// </summary>
    internal sealed class FavouriteChecker : IFavouriteChecker {
        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation { private get; set; }

        [Inject]
        public IMusicClient MusicClient { private get; set; }

        [Inject]
        public IAccount Account { private get; set; }

        /// <summary>
        /// Is there any record in the database.
        /// </summary>
        /// <returns>
        /// True or false - There is at least one favourites else will return false if there isn't any favourites.
        /// A null value will be returned if there is no internet.</returns>
        public async Task<bool?> UserHasAtLeastOneFavouriteAsync() {
            // Null means unknown, not "no favourites", so callers can tell offline apart from an
            // empty list.
            if(!this.DeviceNetworkInformation.IsNetworkAvailable) {
                return null;
            }

            // A page size of 1 keeps the response small; only TotalResults is read.
            var response = await this.MusicClient.GetUserRelationshipsAsync(
                                   new List<RelationshipTypes> {
                                   RelationshipTypes.Favourite
                                   },
                                   1);
            if (response.Succeeded) {
                // A missing TotalResults compares false with 0, so it yields false rather than
                // throwing.
                return response.TotalResults > 0;
            }

            // A failed request also returns null, the same as having no network.
            return null;
        }
    }
}
