/*
 * Raises a user history event built from the fields of a navigation.
 */
using Nokia.Music.Features.UserHistory;


namespace Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory
{
    public interface IUserHistoryNavigating
    {
        void RaiseNavigating(NavigationFields navigationFields);
    }
}
