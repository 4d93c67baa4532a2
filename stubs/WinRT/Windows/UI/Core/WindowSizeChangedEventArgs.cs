// Stand-in for Windows.UI.Core.WindowSizeChangedEventArgs (Windows Runtime).
using Windows.Foundation;

namespace Windows.UI.Core
{
    public sealed class WindowSizeChangedEventArgs
    {
        internal WindowSizeChangedEventArgs(Size size)
        {
            this.Size = size;
        }

        public bool Handled { get; set; }

        public Size Size { get; private set; }
    }
}
