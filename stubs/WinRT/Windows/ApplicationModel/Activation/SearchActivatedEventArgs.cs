// Stand-in for Windows.ApplicationModel.Activation.SearchActivatedEventArgs (Windows Runtime).
namespace Windows.ApplicationModel.Activation
{
    public sealed class SearchActivatedEventArgs : ActivatedEventArgsBase
    {
        /// <summary>Host hook: a search-contract activation with the user's query.</summary>
        public SearchActivatedEventArgs(string queryText, ApplicationExecutionState previousExecutionState, SplashScreen splashScreen)
            : base(ActivationKind.Search, previousExecutionState, splashScreen)
        {
            this.QueryText = queryText ?? string.Empty;
            this.Language = global::System.Globalization.CultureInfo.CurrentUICulture.Name;
        }

        public string QueryText { get; private set; }

        public string Language { get; private set; }
    }
}
