namespace Nokia.Service.Analytics.EventNameFinders
{
    /// <summary>
    /// Event name finder definition used to determine event name when required fo <see cref="IAnalyticsLogEvent"/>
    /// </summary>
    public interface IEventNameFinder
    {
        /// <summary>
        /// Gets the name/event name
        /// </summary>
        string GetName();
    }
}
