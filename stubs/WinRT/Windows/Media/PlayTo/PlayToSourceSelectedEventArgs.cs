// Stand-in for Windows.Media.PlayTo.PlayToSourceSelectedEventArgs (Windows Runtime).
namespace Windows.Media.PlayTo
{
    public sealed class PlayToSourceSelectedEventArgs
    {
        internal PlayToSourceSelectedEventArgs(string friendlyName, bool supportsAudio)
        {
            this.FriendlyName = friendlyName;
            this.SupportsAudio = supportsAudio;
        }

        public string FriendlyName { get; private set; }

        public bool SupportsAudio { get; private set; }
    }
}
