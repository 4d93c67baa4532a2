// Stand-in for Windows.Media.PlayTo.PlayToManager (Windows Runtime). The Devices charm and Play To
// receivers are not present here, so SourceRequested and SourceSelected are never raised.
using Windows.Foundation;

namespace Windows.Media.PlayTo
{
    public sealed class PlayToManager
    {
        private static readonly PlayToManager Instance = new PlayToManager();

        private PlayToManager()
        {
        }

        public event TypedEventHandler<PlayToManager, PlayToSourceRequestedEventArgs> SourceRequested;

        public event TypedEventHandler<PlayToManager, PlayToSourceSelectedEventArgs> SourceSelected;

        public static PlayToManager GetForCurrentView()
        {
            return Instance;
        }
    }
}
