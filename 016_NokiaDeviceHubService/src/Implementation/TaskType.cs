namespace Nokia.DeviceHub.Service.Implementation
{
    /// <summary>
    /// type of tasks
    /// </summary>
    public enum TaskType
    {
        /// <summary>
        /// Unknown is first, so it is the default TaskType value.
        /// </summary>
        Unknown,
        LaunchWebBrowser,
        CarCollection,
        Drive,
        Maps,
        Phone,
        Music
    }
}
