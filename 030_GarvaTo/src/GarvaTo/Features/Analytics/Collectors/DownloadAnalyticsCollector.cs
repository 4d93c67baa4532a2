/*
 * Sends a high-priority download event for a mix to the analytics engine. RegisterDownload stores
 * navigation fields only for the call it makes straight away. RegisterMixDownload marks the event
 * as user-initiated and copies source fields only when navigation is pending. It clears the
 * pending navigation after processing, so a later direct call is recorded as native with no source
 * fields.
 */
using GarvaTo.Features.UserHistory;
using Nokia.Music.Types;
using EventPriority = Nokia.Music.Private.Types.PrivatePartials.EventPriority;

namespace GarvaTo.Features.Analytics.Collectors
{
    public class DownloadAnalyticsCollector : IDownloadAnalyticsCollector
    {
        private IAnalyticsEngine _analyticsEngine;
        private NavigationFields _navigation;

        public DownloadAnalyticsCollector(IAnalyticsEngine analyticsEngine)
        {
            _analyticsEngine = analyticsEngine;
        }

        /// <summary>
        /// The navigation check here must come before the final reset. A caller must set
        /// _navigation just before this call, or the event counts as native.
        /// </summary>
        public void RegisterMixDownload(Mix mix)
        {
            var userEvent = new UserEvent
            {
                Initiator = _navigation == null ? UserEventInitiator.Native : UserEventInitiator.User,
                Action = UserEventAction.Download,
                Mix = mix,
                Priority = EventPriority.High,
                Target = UserEventTarget.Mix
            };

            if (_navigation != null)
            {
                // Passed by ref so the navigation object can fill in or replace the event's source
                // fields before it is sent.
                _navigation.SetUserEventSourceFields(ref userEvent);
            }

            _analyticsEngine.Process(userEvent);
            _navigation = null;
        }

        public void RegisterDownload(Mix mix, NavigationFields navigation)
        {
            // Stored rather than passed on, so RegisterMixDownload can share one path for calls
            // with and without navigation.
            _navigation = navigation;
            RegisterMixDownload(mix);
        }
    }
}
