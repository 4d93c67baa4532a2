// Stand-in for Windows.UI.Xaml.Window (Windows Runtime): the app's one window, 1366x768 (a tablet's
// landscape screen) unless the host resizes it; setting Content makes that tree live.
using System;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
    public sealed class Window
    {
        private static readonly Lazy<Window> current = new Lazy<Window>(() => new Window());
        private UIElement content;

        private Window()
        {
            this.Bounds = new Rect(0, 0, 1366, 768);
        }

        public static Window Current
        {
            get { return current.Value; }
        }

        public event WindowSizeChangedEventHandler SizeChanged;

        public event WindowVisibilityChangedEventHandler VisibilityChanged;

        public Rect Bounds { get; private set; }

        public bool Visible { get; private set; }

        public CoreWindow CoreWindow
        {
            get { return CoreApplication.MainView.CoreWindow; }
        }

        public CoreDispatcher Dispatcher
        {
            get { return this.CoreWindow.Dispatcher; }
        }

        public UIElement Content
        {
            get
            {
                return this.content;
            }

            set
            {
                if (ReferenceEquals(this.content, value))
                {
                    return;
                }

                (this.content as FrameworkElement)?.SetLive(false);
                this.content = value;
                (this.content as FrameworkElement)?.SetLive(true);
            }
        }

        public void Activate()
        {
            this.SetVisible(true);
        }

        public void Close()
        {
            this.SetVisible(false);
        }

        /// <summary>Host hook: changes the window size and raises SizeChanged.</summary>
        public void Resize(double width, double height)
        {
            this.Bounds = new Rect(0, 0, width, height);
            this.SizeChanged?.Invoke(this, new WindowSizeChangedEventArgs(new Size(width, height)));
        }

        /// <summary>Host hook: shows or hides the window and raises VisibilityChanged.</summary>
        public void SetVisible(bool visible)
        {
            if (this.Visible == visible)
            {
                return;
            }

            this.Visible = visible;
            this.VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(visible));
        }
    }
}
