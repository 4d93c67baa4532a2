namespace Nokia.OPE.OpeUI.General
{
    /// <summary>
    /// Sets of buttons a message box can show.
    /// </summary>
    public enum MessageBoxServiceButton
    {
        /// <summary>
        /// OK button.
        /// </summary>
        OK,

        /// <summary>
        /// OK, Cancel buttons.
        /// </summary>
        OKCancel,

        /// <summary>
        /// Yes, No, Cancel buttons.
        /// </summary>
        YesNoCancel,

        /// <summary>
        /// Yes, No buttons.
        /// </summary>
        YesNo
    }
}
