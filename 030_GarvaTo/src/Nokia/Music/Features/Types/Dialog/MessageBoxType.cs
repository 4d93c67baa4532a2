namespace Nokia.Music.Features.Types.Dialog
{
    /// <summary>
    /// Types of Message Boxes that may be displayed
    /// </summary>
    public enum MessageBoxType
    {
        /// <summary>
        /// BasicMessage comes first and so is the default. The other two match the thumbs actions
        /// in ThumbState.
        /// </summary>
        BasicMessage,
        ThumbsUpMessage,
        ThumbsDownMessage
    }
}
