namespace Nokia.TileRendering.Templates.History
{
    /// <summary>
    /// The medium history tile for WVGA screens.
    /// </summary>
    public sealed class HistoryMediumTemplateWVGA : HistoryMediumTemplate
    {
    }
}
