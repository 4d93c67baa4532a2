// Stand-in for WinRTXamlToolkit.AwaitableUI.FrameworkElementExtensions: waits for an element's Loaded.
using System.Threading.Tasks;
using Windows.UI.Xaml;

namespace WinRTXamlToolkit.AwaitableUI
{
    public static class FrameworkElementExtensions
    {
        public static Task WaitForLoadedAsync(this FrameworkElement frameworkElement)
        {
            if (frameworkElement.IsLoadedForHost)
            {
                return Task.CompletedTask;
            }

            var done = new TaskCompletionSource<bool>();
            RoutedEventHandler handler = null;
            handler = (s, e) =>
            {
                frameworkElement.Loaded -= handler;
                done.TrySetResult(true);
            };
            frameworkElement.Loaded += handler;
            return done.Task;
        }
    }
}
