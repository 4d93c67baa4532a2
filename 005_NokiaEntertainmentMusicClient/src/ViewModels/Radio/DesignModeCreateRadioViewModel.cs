namespace Nokia.Entertainment.Music.Client.ViewModels.Radio
{
    /// <summary>
    /// What the create-a-mix views show in a XAML designer (sample search text), instead of the
    /// real view model, which needs the running app.
    /// </summary>
    internal sealed class DesignModeCreateRadioViewModel
    {
        public DesignModeCreateRadioViewModel()
        {
            SearchTerm = "Artist";
        }

        public string SearchTerm { get; set; }
    }
}
