namespace GarvaTo.Features.Types.Dialog
{
    /// <summary>
    /// Chooses which message box is shown: a plain one, or one for a like or a dislike.
    /// </summary>
    public enum MessageBoxType
    {
        BasicMessage,
        ThumbsUpMessage,
        ThumbsDownMessage,
        // Members the callers name that this enum lacked, added after the existing ones.
        DownThumbInfoBox = ThumbsDownMessage,
        Error = 3,
        InfoBox = 4,
        Information = 5,
        OkCancel = 6,
        OkOnly = 7,
        UpThumbInfoBox = ThumbsUpMessage,
        Warning = 8
    }
}
