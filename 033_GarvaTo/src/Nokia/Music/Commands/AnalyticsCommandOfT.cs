namespace Nokia.Music.Commands
{
    using System;
    using Nokia.Music.Features.UserHistory.Schema;

    /// <summary>
    /// The parameterised <see cref="AnalyticsCommand"/>: records the control, then runs the action
    /// with the command parameter.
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
