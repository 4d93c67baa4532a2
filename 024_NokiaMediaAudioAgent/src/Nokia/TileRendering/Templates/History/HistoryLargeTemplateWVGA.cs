namespace Nokia.TileRendering.Templates.History
{
    /// <summary>
    /// The wide history tile for WVGA screens.
    /// </summary>
    public sealed class HistoryLargeTemplateWVGA : HistoryLargeTemplate
    {
    }
}
