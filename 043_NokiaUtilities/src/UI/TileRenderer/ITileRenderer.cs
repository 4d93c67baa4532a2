namespace Nokia.Utilities.UI.TileRenderer
{
    using System;
    using System.Windows;

    /// <summary>
    /// Defines the rendering mode for tiles.
    /// </summary>
    public enum TileMode
    {
        /// <summary>
        /// The basic rendering mode, an image with a adaptive title banner.
        /// </summary>
        Default,

        /// <summary>
        /// Image with a boxed title banner, text can scale to fit.
        /// </summary>
        BoxedTitle,
    }

    /// <summary>
    /// Provides a component for rendering custom tile images to be used in tile notification.
    /// </summary>
    public interface ITileRenderer
    {
        /// <summary>
        /// Gets or sets the ImageSource.
        /// </summary>
        Uri ImageSource { get; set; }

        /// <summary>
        /// Gets or sets the style of the tile.
        /// </summary>
        TileMode TileMode { get; set; }

        /// <summary>
        /// Gets or sets the title text.
        /// </summary>
        string TitleText { get; set; }

        /// <summary>
        /// Triggers the rendering of the tile.
        /// </summary>
        /// <param name="action">The callback action.</param>
        void BeginRender(Action<string> action);
    }
}
