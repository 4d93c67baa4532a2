namespace Nokia.Entertainment.Music.Client
{
    /// <summary>
    /// A named list entry the user can select (multi-selection in grids).
    /// </summary>
    internal interface ISelectable : INamed
    {
        bool IsSelected { get; set; }
    }
}
