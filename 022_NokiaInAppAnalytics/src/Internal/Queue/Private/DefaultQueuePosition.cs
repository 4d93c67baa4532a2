namespace Nokia.InAppAnalytics.Internal.Queue.Private
{
    /// <summary>
    /// Last is 0, so an unset DefaultQueuePosition means Last.
    /// </summary>
    internal enum DefaultQueuePosition
    {
        /// <summary>Last available queue position.</summary>
        Last = 0,

        /// <summary>First available queue position.</summary>
        First = 1,
    }

    /// <summary>
    /// NotApplicable is 0, so an unset value means no reference position.
    /// </summary>
    internal enum RelativeQueuePosition
    {
        /// <summary>Not relative to another queue position.</summary>
        NotApplicable = 0,

        /// <summary>Before the referenced queue position.</summary>
        Before,

        /// <summary>After the referenced queue position.</summary>
        After,
    }
}
