namespace Nokia.Music.Private.Types.Views
{
    public enum GroupType
    {
        /// <summary>
        /// GenreRadioStation is 0, so an unset value reads as a genre station.
        /// </summary>
        GenreRadioStation = 0,
        GeneralRadioStation = 1
    }
}
