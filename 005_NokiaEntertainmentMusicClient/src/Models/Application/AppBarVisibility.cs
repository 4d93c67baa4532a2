namespace Nokia.Entertainment.Music.Client.Models.Application
{
    /// <summary>
    /// The shared app bar visibility flag; the app bars may show until something hides them.
    /// </summary>
    internal sealed class AppBarVisibility : IAppBarVisibility
    {
        public AppBarVisibility()
        {
            Visible = true;
        }

        public bool Visible { get; set; }
    }
}
