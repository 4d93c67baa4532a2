// Stand-in for Windows.Media.PlayTo.PlayToSourceDeferral (Windows Runtime).
namespace Windows.Media.PlayTo
{
    public sealed class PlayToSourceDeferral
    {
        internal PlayToSourceDeferral()
        {
        }

        public bool IsCompleted { get; private set; }

        public void Complete()
        {
            this.IsCompleted = true;
        }
    }
}
