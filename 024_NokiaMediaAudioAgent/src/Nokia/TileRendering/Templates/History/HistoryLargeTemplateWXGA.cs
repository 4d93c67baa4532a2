namespace Nokia.TileRendering.Templates.History
{
    /// <summary>
    /// The wide history tile for WXGA screens.
    /// </summary>
    public sealed class HistoryLargeTemplateWXGA : HistoryLargeTemplate
    {
    }
}
