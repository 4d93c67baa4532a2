namespace Nokia.Music.Commands
{
    using System;
    using Cirrious.CrossCore;
    using Nokia.Music.Features.Analytics.Collectors;
    using Nokia.Music.Features.UserHistory.Schema;

    /// <summary>
    /// A command that records the control it was started from for navigation analytics, then runs
    /// its action. When the command navigates, the next page registered reports the control;
    /// otherwise the event is sent at once.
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

        /// <summary>
        /// Registers the control with the navigation analytics, then runs <paramref name="action"/>.
        /// </summary>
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
