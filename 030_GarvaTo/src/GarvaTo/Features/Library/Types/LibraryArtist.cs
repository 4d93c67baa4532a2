namespace GarvaTo.Features.Library.Types
{
    /// <summary>
    /// An artist of the user's library, with how many of their tracks it holds.
    /// </summary>
    public class LibraryArtist : LibraryItemBase, IArtist
    {
        private int _trackCount;

        public int TrackCount
        {
            get { return _trackCount; }
            set { SetProperty(ref _trackCount, value); }
        }
    }
}
