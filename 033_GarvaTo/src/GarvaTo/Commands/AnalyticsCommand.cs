namespace GarvaTo.Commands
{
    using System;
    using Cirrious.CrossCore;
    using GarvaTo.Features.Analytics.Collectors;
    using GarvaTo.Features.UserHistory.Schema;

    /// <summary>
    /// A command that records the control it belongs to with the navigation analytics before it
    /// runs; a command that does not navigate also ends the navigation path there.
    /// </summary>
    public class AnalyticsCommand : Command
    {
        public AnalyticsCommand(NavigationControl control, bool causesNavigate, Action action)
            : base(() => AnalyticsCommand.Run(control, causesNavigate, action))
        {
            this.Control = control;
            this.CausesNavigate = causesNavigate;
        }

        public NavigationControl Control { get; private set; }

        public bool CausesNavigate { get; private set; }

        internal static void Run(NavigationControl control, bool causesNavigate, Action action)
        {
            var navigationAnalytics = Mvx.Resolve<INavigationAnalyticsCollector>();
            navigationAnalytics.RegisterControl(control);
            if (!causesNavigate)
            {
                navigationAnalytics.RegisterEndPoint();
            }

            action();
        }
    }
}
