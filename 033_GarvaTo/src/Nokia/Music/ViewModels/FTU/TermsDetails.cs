namespace Nokia.Music.ViewModels.FTU
{
    /// <summary>
    /// A class that contains the language terms and privacy link
    /// </summary>
    public class TermsDetails
    {
        /// <summary>
        /// Gets or sets the link to the terms of use and privacy
        /// </summary>
        public string Link { get; set; }
    }
}
