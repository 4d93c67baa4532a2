namespace Nokia.Media.MusicClient.Models.ApplicationProgress
{
    /// <summary>
    /// This common ApplicationProgressIndicator must be used for application wide progress indication - it will respect the fact that the ApplicationProgressIndicator.IsVisible 
    /// property is a singleton - in fact we will probably refactor this later on to be more attached to the progress (i.e. the scope) instead.
    /// </summary>
    public interface IApplicationScopeProgressIndicator
    {
        /// <summary>
        /// Raised when IsIndeterminate flips. Every Start must be matched by an End with the same
        /// context object, or the indicator stays visible.
        /// </summary>
        event BooleanDelegate IndeterminateChanged;

        /// <summary>
        /// True if the current progress has any indeterminate events.
        /// </summary>
        bool IsIndeterminate { get; }

        /// <summary>
        /// Removes the progress event linked to the argument, if it's there.
        /// </summary>
        void End(object context);

        /// <summary>
        /// Determines if this context was used for a Start call.
        /// </summary>
        bool IsInProgress(object context);

        /// <summary>
        /// Linked events are added to a simple stacked progress.  All linked progress events use the same text to display
        /// in the top text area of the indicator.
        /// </summary>
        void Start(object context);
    }
}
