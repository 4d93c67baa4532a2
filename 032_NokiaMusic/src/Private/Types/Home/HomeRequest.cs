using System;

namespace Nokia.Music.Private.Types.Home
{
    /// <summary>
    /// Asks for the home screen; with a timestamp only tiles changed since then are sent in full
    /// (DateTime.MinValue asks for everything).
    /// </summary>
    public sealed class HomeRequest
    {
        public DateTime? Timestamp { get; set; }
    }
}
