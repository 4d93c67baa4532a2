/*
 * Hosts the Create screen. It derives both the analytics page name and the first tab to open from
 * IsOnDemandEnabled. The constructor writes that tab into the ICreateViewDefaultTab passed in,
 * replacing whatever default that shared object held. Reads and writes of DefaultTab go straight
 * through to that object.
 */
using GarvaTo.Features.Analytics;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.ViewModels.Playlists;
using GarvaTo.ViewModels.Radio;
using System;

namespace GarvaTo.ViewModels.Create
{
    public class CreateContainerViewModel : BaseViewModel
    {
        readonly IAnalyticsEngine _analyticsEngine;
        readonly ICreateViewDefaultTab _viewDefaultTab;

        public IAnalyticsEngine AnalyticsEngine { get { return _analyticsEngine; } }

        /// <summary>
        /// While IsOnDemandEnabled returns false, this is always NavigationPage.Create.
        /// </summary>
        public override NavigationPage NavigationPageName { get { return IsOnDemandEnabled ? NavigationPage.CreateOnDemand : NavigationPage.Create; } }

        public Type DefaultTab
        {
            get { return _viewDefaultTab.DefaultTab; }
            set { _viewDefaultTab.DefaultTab = value; }
        }

        public bool IsOnDemandEnabled
        {
            get
            {
                return false; 
            }
        }

        public CreateContainerViewModel(IAnalyticsEngine analyticsEngine, ICreateViewDefaultTab viewDefaultTab)
        {
            _analyticsEngine = analyticsEngine;
            _viewDefaultTab = viewDefaultTab;

            SetTabs();
        }

        private void SetTabs()
        {
            if (IsOnDemandEnabled)
            {
                _viewDefaultTab.DefaultTab = typeof(PlaylistsHomeViewModel);
            }
            else
            {
                // This is the branch taken while IsOnDemandEnabled returns false, so
                // CreateAMixViewModel becomes the default.
                _viewDefaultTab.DefaultTab = typeof(CreateAMixViewModel);
            }
        }

    }
}
