// Stand-in for Windows.Media.PlayTo.PlayToConnection (Windows Runtime). No Play To receivers exist on
// this machine, so a connection stays disconnected and raises nothing.
using Windows.Foundation;

namespace Windows.Media.PlayTo
{
    public sealed class PlayToConnection
    {
        internal PlayToConnection()
        {
        }

        public event TypedEventHandler<PlayToConnection, PlayToConnectionErrorEventArgs> Error;

        public event TypedEventHandler<PlayToConnection, PlayToConnectionStateChangedEventArgs> StateChanged;

        public event TypedEventHandler<PlayToConnection, PlayToConnectionTransferredEventArgs> Transferred;

        public PlayToConnectionState State
        {
            get { return PlayToConnectionState.Disconnected; }
        }
    }
}
