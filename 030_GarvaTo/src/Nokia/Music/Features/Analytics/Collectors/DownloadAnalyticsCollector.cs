/*
 * Turns mix downloads into high-priority analytics events and hands each one to the injected
 * engine. RegisterDownload stores the caller's navigation context in a field and then calls
 * RegisterMixDownload. RegisterMixDownload reads that field, copies its known values onto the
 * event, processes the event and clears the field. The field is the only state the two calls
 * share, so a stored context applies to exactly one event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Analytics.Collectors
{
    [SuppressMessage("Microsoft.Interoperability", "CA1409:ComVisibleTypesShouldBeCreatable", Justification = "Needed for Nokia.Music.Tools.Command.DevicesCleanup.Test")]
    public class DownloadAnalyticsCollector : IDownloadAnalyticsCollector
    {
        private IAnalyticsEngine _analyticsEngine;
        /// <summary>
        /// Holds navigation context only from the moment RegisterDownload sets it until
        /// RegisterMixDownload clears it; null means the download came with no recorded navigation.
        /// </summary>
        private NavigationFields _navigation = null;

        public DownloadAnalyticsCollector(IAnalyticsEngine analyticsEngine)
        {
            _analyticsEngine = analyticsEngine;
        }

        public void RegisterMixDownload(Mix mix)
        {
            // Initiator is User when no navigation context was supplied and App when one was, so a
            // direct RegisterMixDownload call reports User.
            var userEvent = new UserEvent()
            {
                Initiator = (_navigation == null) ? UserEventInitiator.User : UserEventInitiator.App,
                Action = UserEventAction.MixDownloaded,
                Mix = mix,
                Priority = EventPriority.High,
                Target = UserEventTarget.Mix
            };

            // Unknown values and empty strings are left unset rather than sent as placeholders.
            if (_navigation != null)
            {
                if (_navigation.SourceControl != NavigationControl.Unknown)
                {
                    userEvent.SourceControl = _navigation.SourceControl.ToString();
                }
                if (_navigation.SourcePage != NavigationPage.Unknown)
                {
                    userEvent.SourcePage = _navigation.SourcePage.ToString();
                }
                if (_navigation.SourceSubPage != NavigationSubPage.Unknown)
                {
                    userEvent.SourceSubPage = _navigation.SourceSubPage.ToString();
                }
                if (!string.IsNullOrEmpty(_navigation.SourceUri))
                {
                    userEvent.SourceUri = _navigation.SourceUri.ToString();
                }
                if (!string.IsNullOrEmpty(_navigation.SourceTag))
                {
                    userEvent.SourceTag = _navigation.SourceTag.ToString();
                }
            }
            _analyticsEngine.Process(userEvent);
            // Cleared after processing so that a later direct RegisterMixDownload call does not
            // reuse this context.
            _navigation = null;
        }

        public void RegisterDownload(Mix mix, NavigationFields navigation)
        {
            _navigation = navigation;

            RegisterMixDownload(mix);
        }
    }
}
