namespace Nokia.Entertainment.Music.Client.Models.Application
{
    /// <summary>
    /// The shared app bar visibility flag; the app bars may show until something hides them.
    /// </summary>
    internal sealed class AppBarVisibility : IAppBarVisibility
    {
        private bool _visible = true;

        public event System.Action VisiblityChanged;

        public bool Visible
        {
            get
            {
                return _visible;
            }

            set
            {
                if (_visible == value)
                {
                    return;
                }

                _visible = value;
                var handler = VisiblityChanged;
                if (handler != null)
                {
                    handler();
                }
            }
        }
    }
}
