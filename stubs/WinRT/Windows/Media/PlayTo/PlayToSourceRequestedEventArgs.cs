// Stand-in for Windows.Media.PlayTo.PlayToSourceRequestedEventArgs (Windows Runtime).
namespace Windows.Media.PlayTo
{
    public sealed class PlayToSourceRequestedEventArgs
    {
        internal PlayToSourceRequestedEventArgs(PlayToSourceRequest sourceRequest)
        {
            this.SourceRequest = sourceRequest;
        }

        public PlayToSourceRequest SourceRequest { get; private set; }
    }
}
