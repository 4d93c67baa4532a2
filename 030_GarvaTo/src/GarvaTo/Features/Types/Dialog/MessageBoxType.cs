namespace GarvaTo.Features.Types.Dialog
{
    /// <summary>
    /// Chooses which message box is shown: a plain one, or one for a like or a dislike.
    /// </summary>
    public enum MessageBoxType
    {
        BasicMessage,
        ThumbsUpMessage,
        ThumbsDownMessage
    }
}
