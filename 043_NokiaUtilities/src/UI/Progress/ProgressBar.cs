namespace Nokia.Utilities.UI.Progress
{
    /// <summary>
    /// The library's progress bar for pages that load lists (the platform's progress bar under the library's
    /// name, so page markup can refer to it).
    /// </summary>
    public class ProgressBar : System.Windows.Controls.ProgressBar
    {
    }
}
