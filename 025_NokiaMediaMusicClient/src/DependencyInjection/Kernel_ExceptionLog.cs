/*
 * Exposes the shared concrete exception log through its IExceptionLog interface, caching the
 * reference once fetched.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Utilities.Exceptions;
    using Nokia.Media.MusicClient.DependencyInjection;

    [CoverageExcludeAttribute]
    public static class Kernel_ExceptionLog
    {
        private static IExceptionLog _ExceptionLog;
        public static IExceptionLog Get(int depth = 0)
        {
            if (_ExceptionLog != null)
            {
                return _ExceptionLog;
            }
            // Clearing this class only drops the cached reference; Concrete_ExceptionLog still
            // holds the same object, so the next Get returns it again.
            ExceptionLog exceptionLog = Concrete_ExceptionLog.Get(depth + 1);
            _ExceptionLog = exceptionLog;
            return exceptionLog;
        }

        public static void Clear()
        {
            _ExceptionLog = null;
        }

        public static void Rebind(IExceptionLog value)
        {
            _ExceptionLog = value;
        }
    }
}
