// Stand-in for Windows.UI.Xaml.Controls.Flyout (Windows 8.1).
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Controls
{
    [ContentProperty("Content")]
    public class Flyout : Primitives.FlyoutBase
    {
        public UIElement Content { get; set; }

        protected override Control CreatePresenter()
        {
            return new ContentControl { Content = Content };
        }
    }
}
