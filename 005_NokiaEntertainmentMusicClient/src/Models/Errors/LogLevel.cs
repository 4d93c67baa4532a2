namespace Nokia.Entertainment.Music.Client.Models.Errors
{
    /// <summary>
    /// Ordered from most to least severe: a logger set to a level keeps the lines of that level
    /// and every lower value (None keeps nothing, All keeps everything).
    /// </summary>
    public enum LogLevel
    {
        None,
        Error,
        Warning,
        Info,
        Debug,
        All
    }
}
