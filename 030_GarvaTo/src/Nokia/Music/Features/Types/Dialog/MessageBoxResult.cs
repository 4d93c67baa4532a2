namespace Nokia.Music.Features.Types.Dialog
{
    /// <summary>
    /// What a dialog's button action receives: whether the dialog's check box was ticked.
    /// </summary>
    public class MessageBoxResult
    {
        public bool IsOptionChecked { get; set; }
    }
}
