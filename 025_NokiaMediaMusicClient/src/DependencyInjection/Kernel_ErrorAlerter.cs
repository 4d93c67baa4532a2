/*
 * Builds an error alerter from the dispatcher service and message box on each call, since Get does
 * not check the stored field first.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Media.MusicClient.ViewModels;

    [CoverageExcludeAttribute]
    public static class Kernel_ErrorAlerter
    {
        private static IErrorAlerter _ErrorAlerter;
        public static IErrorAlerter Get(int depth = 0)
        {
            ErrorAlerter errorAlerter = new ErrorAlerter(Kernel_ApplicationDispatcherService.Get(depth + 1), Kernel_MessageBox.Get(depth + 1));
            // The field keeps only the latest instance; Clear and Rebind change it but not what
            // Get returns.
            _ErrorAlerter = errorAlerter;
            return _ErrorAlerter;
        }

        public static void Clear()
        {
            _ErrorAlerter = null;
        }

        public static void Rebind(IErrorAlerter value)
        {
            _ErrorAlerter = value;
        }
    }
}
