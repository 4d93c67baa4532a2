// Resource names that the create-a-mix page (CreateAMixView), the taste selection pages (GenreSelectionView,
// ArtistSelectionView), "play me" (playme_view) and their layouts use and that no Resource designer piece has,
// with ids in a range of their own above the other added names.
#pragma warning disable 1591
namespace GarvaTo.Droid
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int addArtistButton = 2131497001;
            public const int deleteArtistButton = 2131497002;
            public const int featuringArtists = 2131497003;
            public const int artistSearchBox = 2131497004;
            public const int artistSuggestionsList = 2131497005;
            public const int artistSeedsList = 2131497006;
            public const int genreSelectionList = 2131497007;
            public const int genreSelectionNextButton = 2131497008;
            public const int artistSelectionSearchBox = 2131497009;
            public const int artistSelectionSuggestions = 2131497010;
            public const int artistSelectionList = 2131497011;
            public const int artistSelectionDoneButton = 2131497012;
            public const int artistSelectionContinueButton = 2131497013;
            public const int playMeFavouritesList = 2131497014;
            public const int playMeButton = 2131497015;
            public const int playMeGenresButton = 2131497016;
        }

        public partial class Layout
        {
            public const int CreateAMixView = 2130907001;
            public const int Item_Artist_Seed = 2130907002;
            public const int GenreSelectionView = 2130907003;
            public const int ArtistSelectionView = 2130907004;
            public const int Item_Ftu_Selection = 2130907005;
            public const int Item_Favourite_Artist = 2130907006;
        }
    }
}
