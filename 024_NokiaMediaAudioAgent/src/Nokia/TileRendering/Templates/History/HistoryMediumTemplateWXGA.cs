namespace Nokia.TileRendering.Templates.History
{
    /// <summary>
    /// The medium history tile for WXGA screens.
    /// </summary>
    public sealed class HistoryMediumTemplateWXGA : HistoryMediumTemplate
    {
    }
}
