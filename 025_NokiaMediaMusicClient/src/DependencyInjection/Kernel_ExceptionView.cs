/*
 * Exposes the shared concrete exception log through IExceptionView, so the view and
 * Kernel_ExceptionLog reach one object.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Utilities.Exceptions;
    using Nokia.Media.MusicClient.DependencyInjection;

    [CoverageExcludeAttribute]
    public static class Kernel_ExceptionView
    {
        private static IExceptionView _ExceptionView;
        public static IExceptionView Get(int depth = 0)
        {
            if (_ExceptionView != null)
            {
                return _ExceptionView;
            }
            // No lock here: two first callers may both store, but both get the instance from
            // Concrete_ExceptionLog, which builds only one.
            ExceptionLog exceptionLog = Concrete_ExceptionLog.Get(depth + 1);
            _ExceptionView = exceptionLog;
            return exceptionLog;
        }

        public static void Clear()
        {
            _ExceptionView = null;
        }

        public static void Rebind(IExceptionView value)
        {
            _ExceptionView = value;
        }
    }
}
