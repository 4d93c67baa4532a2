// Stand-in for NotificationsExtensions' TileContentFactory.
namespace NotificationsExtensions.TileContent
{
    public static class TileContentFactory
    {
        public static TileWidePeekImage02 CreateTileWidePeekImage02()
        {
            return new TileWidePeekImage02();
        }

        public static TileSquarePeekImageAndText02 CreateTileSquarePeekImageAndText02()
        {
            return new TileSquarePeekImageAndText02();
        }
    }
}
