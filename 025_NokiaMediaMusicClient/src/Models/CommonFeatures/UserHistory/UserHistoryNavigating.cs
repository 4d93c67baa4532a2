/*
 * Raises the Navigating event for user-history analytics, after registering itself at construction
 * with the analytics object from the feature injection. Raising with no subscribers does nothing.
 */
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.UserHistory;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory
{
    public class UserHistoryNavigating : IUserHistoryNavigating, INavigating
    {
        public event NavigationDelegate Navigating;

        public UserHistoryNavigating(IFeatureInjection featureInjection)
        {
            var userAnalytics = featureInjection.CreateUserAnalytics();
            userAnalytics.RegisterEventGenerator((INavigating)this);
        }

        public void RaiseNavigating(NavigationFields navigationFields)
        {
            // The local copy keeps the null check and the call on the same delegate.
            var handler = Navigating;
            if (handler != null)
            {
                handler(navigationFields);
            }
        }
    }
}
