namespace Nokia.Entertainment.Music.Client.Models.Application
{
    /// <summary>
    /// Whether the app bars may be shown (hidden while a purchase or a selection owns the screen).
    /// </summary>
    internal interface IAppBarVisibility
    {
        bool Visible { get; set; }

        /// <summary>
        /// Raised when Visible changes.
        /// </summary>
        event System.Action VisiblityChanged;
    }
}
