// Resource names that the playlist pages' layouts (PlaylistDetailsView's track rows) use and that no Resource designer
// piece has, with ids in a range of their own above the other added names.
#pragma warning disable 1591
namespace GarvaTo.Droid
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int PlaylistDetailsView_Name = 2131498001;
        }

        public partial class Layout
        {
            public const int Item_Playlist_Track = 2130908001;
        }
    }
}
