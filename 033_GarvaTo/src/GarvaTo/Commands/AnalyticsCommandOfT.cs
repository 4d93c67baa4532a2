namespace GarvaTo.Commands
{
    using System;
    using GarvaTo.Features.UserHistory.Schema;

    /// <summary>
    /// The parameterised form of <see cref="AnalyticsCommand"/>.
    /// </summary>
    public class AnalyticsCommand<T> : Command<T>
    {
        public AnalyticsCommand(NavigationControl control, bool causesNavigate, Action<T> action)
            : base(parameter => AnalyticsCommand.Run(control, causesNavigate, () => action(parameter)))
        {
            this.Control = control;
            this.CausesNavigate = causesNavigate;
        }

        public NavigationControl Control { get; private set; }

        public bool CausesNavigate { get; private set; }
    }
}
