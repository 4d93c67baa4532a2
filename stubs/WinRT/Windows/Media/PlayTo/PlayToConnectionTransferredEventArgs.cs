// Stand-in for Windows.Media.PlayTo.PlayToConnectionTransferredEventArgs (Windows Runtime).
namespace Windows.Media.PlayTo
{
    public sealed class PlayToConnectionTransferredEventArgs
    {
        internal PlayToConnectionTransferredEventArgs(PlayToSource previousSource, PlayToSource currentSource)
        {
            this.PreviousSource = previousSource;
            this.CurrentSource = currentSource;
        }

        public PlayToSource PreviousSource { get; private set; }

        public PlayToSource CurrentSource { get; private set; }
    }
}
