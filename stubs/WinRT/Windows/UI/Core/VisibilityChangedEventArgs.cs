// Stand-in for Windows.UI.Core.VisibilityChangedEventArgs (Windows Runtime).
namespace Windows.UI.Core
{
    public sealed class VisibilityChangedEventArgs
    {
        internal VisibilityChangedEventArgs(bool visible)
        {
            this.Visible = visible;
        }

        public bool Handled { get; set; }

        public bool Visible { get; private set; }
    }
}
