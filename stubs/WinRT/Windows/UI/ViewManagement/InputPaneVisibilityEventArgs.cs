// Stand-in for Windows.UI.ViewManagement.InputPaneVisibilityEventArgs (Windows Runtime).
using Windows.Foundation;

namespace Windows.UI.ViewManagement
{
    public sealed class InputPaneVisibilityEventArgs
    {
        internal InputPaneVisibilityEventArgs(Rect occludedRect)
        {
            this.OccludedRect = occludedRect;
        }

        public Rect OccludedRect { get; private set; }

        public bool EnsuredFocusedElementInView { get; set; }
    }
}
