namespace Nokia.Utilities.Culture
{
    /// <summary>
    /// A interface that offers the ability to change application culture.
    /// </summary>
    public interface IChangeApplicationCulture : IApplicationCulture
    {
        /// <summary>
        /// Change the culture
        /// </summary>
        /// <param name="territory">Territory to switch to</param>
        /// <param name="language">Language to switch to</param>
        void ChangeCulture(string territory, string language);

        /// <summary>
        /// Change the Language
        /// </summary>
        /// <param name="language">Language to switch to</param>
        void ChangeLanguage(string language);

        /// <summary>
        /// Change the territory
        /// </summary>
        /// <param name="territory">Territory to switch to</param>
        void ChangeTerritory(string territory);
    }
}
