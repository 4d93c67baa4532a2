/*
 * Holds the library container's state: it reports which navigation container applies, based on
 * OnDemandLimit.IsUnlimitedOnDemandAllowed, and exposes a default tab that lives in an injected
 * ILibraryViewDefaultTab.
 */
using System;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Library;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.ViewModels.Library
{
    /// <summary>
    /// A container for Single tab Library
    /// </summary>
    public class LibraryContainerViewModel : BaseViewModel
    {
        private readonly IAnalyticsEngine _analyticsEngine;
        private readonly ILibraryViewDefaultTab _viewDefaultTab;

        public IAnalyticsEngine AnalyticsEngine { get { return _analyticsEngine; } }

        public override NavigationPage NavigationPageName
        {
            get
            {
                // Checked on every read, so a change to the on-demand flag changes which container
                // is reported.
                return OnDemandLimit.IsUnlimitedOnDemandAllowed
                           ? NavigationPage.UserContainer
                           : NavigationPage.StandardContainer;
            }
        }

        /// <summary>
        /// Reads and writes go straight to the injected object, so anything else holding that same
        /// instance sees the change.
        /// </summary>
        public Type DefaultTab
        {
            get { return _viewDefaultTab.DefaultTab; }
            set { _viewDefaultTab.DefaultTab = value; }
        }

        public LibraryContainerViewModel(
            IAnalyticsEngine analyticsEngine,
            ILibrarian librarian,
            ILibraryViewDefaultTab viewDefaultTab)
        {            
            _analyticsEngine = analyticsEngine;
            _viewDefaultTab = viewDefaultTab;

            // When unlimited on demand is allowed, any stored default is replaced with
            // LibraryViewModel; otherwise the existing value is left as it is.
            if (OnDemandLimit.IsUnlimitedOnDemandAllowed)
            {
                _viewDefaultTab.DefaultTab = typeof(LibraryViewModel);
            }
        }
    }
}
