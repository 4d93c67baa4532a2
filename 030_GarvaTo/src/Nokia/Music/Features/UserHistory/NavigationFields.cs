using Nokia.Music.Features.UserHistory.Schema;


namespace Nokia.Music.Features.UserHistory
{
    /// <summary>
    /// Navigation Fields
    /// </summary>
    public class NavigationFields
    {
        #region Source Properties
        /// <summary>
        /// Source Uri
        /// </summary>
        public string SourceUri { get; set; }

        /// <summary>
        /// Source Page
        /// </summary>
        public NavigationPage SourcePage { get; set; }

        /// <summary>
        /// Source SubPage 
        /// </summary>
        public NavigationSubPage SourceSubPage { get; set; }

        /// <summary>
        /// Source Control
        /// </summary>
        public NavigationControl SourceControl { get; set; }

        /// <summary>
        /// Source Tag
        /// </summary>
        public string SourceTag { get; set; }
        #endregion


        #region Navigate Properties
        /// <summary>
        /// Navigation Uri 
        /// </summary>
        public string NavigateUri { get; set; }

        /// <summary>
        /// Navigation Page
        /// </summary>
        public NavigationPage NavigatePage { get; set; }

        /// <summary>
        /// Navigation SubPage 
        /// </summary>
        public NavigationSubPage NavigateSubPage { get; set; }        
        #endregion
    }
}
