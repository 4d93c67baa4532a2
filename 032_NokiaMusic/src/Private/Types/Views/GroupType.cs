namespace Nokia.Music.Private.Types.Views
{
    public enum GroupType
    {
        /// <summary>
        /// GenreRadioStation is 0, so an unset value reads as a genre station.
        /// </summary>
        GenreRadioStation = 0,
        GeneralRadioStation = 1,
        // Members the callers name that this enum lacked, added after the existing ones.
        AllGroups = 2,
        SmartDisplay = 3,
        Genre = GenreRadioStation,
        MixCollection = GeneralRadioStation,
        Mixgenre = GenreRadioStation,
        Theme = GeneralRadioStation,
        // Members the callers name that this enum lacked, added after the existing ones.
        Genres = GenreRadioStation,
        MixesCategories = GeneralRadioStation,
    }
}
