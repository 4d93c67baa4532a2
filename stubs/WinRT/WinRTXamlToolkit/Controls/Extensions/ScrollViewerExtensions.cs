// Stand-in for WinRTXamlToolkit.Controls.Extensions.ScrollViewerExtensions: the animated scroll ends
// where it would (no frames to animate here).
using System.Threading.Tasks;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Animation;

namespace WinRTXamlToolkit.Controls.Extensions
{
    public static class ScrollViewerExtensions
    {
        public static Task ScrollToHorizontalOffsetWithAnimation(this ScrollViewer scrollViewer, double offset, double durationInSeconds = 0.5, EasingFunctionBase easingFunction = null)
        {
            scrollViewer.ChangeView(offset, null, null);
            return Task.CompletedTask;
        }

        public static Task ScrollToVerticalOffsetWithAnimation(this ScrollViewer scrollViewer, double offset, double durationInSeconds = 0.5, EasingFunctionBase easingFunction = null)
        {
            scrollViewer.ChangeView(null, offset, null);
            return Task.CompletedTask;
        }
    }
}
