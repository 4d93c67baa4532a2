// Stand-in for Windows.UI.ViewManagement.InputPane (Windows Runtime): the on-screen keyboard. The
// launcher types text straight into controls, so the keyboard never shows (OccludedRect is empty).
using Windows.Foundation;

namespace Windows.UI.ViewManagement
{
    public sealed class InputPane
    {
        private static readonly InputPane Instance = new InputPane();

        private InputPane()
        {
        }

        public event TypedEventHandler<InputPane, InputPaneVisibilityEventArgs> Showing;

        public event TypedEventHandler<InputPane, InputPaneVisibilityEventArgs> Hiding;

        public Rect OccludedRect
        {
            get { return new Rect(0, 0, 0, 0); }
        }

        public static InputPane GetForCurrentView()
        {
            return Instance;
        }
    }
}
