/*
 * Lazily builds one shared ExceptionLog, constructed with the serialiser from Kernel_Serialiser,
 * and hands out that concrete instance so the interface bindings can share it.
 */
namespace Nokia.Media.MusicClient.DependencyInjection
{
    using Nokia.Utilities.Exceptions;

    [CoverageExcludeAttribute]
    public static class Concrete_ExceptionLog
    {
        private static ExceptionLog _ExceptionLog;
        public static ExceptionLog Get(int depth = 0)
        {
            if (_ExceptionLog != null)
            {
                return _ExceptionLog;
            }
            lock (typeof(ExceptionLog))
            {
                if (_ExceptionLog != null)
                {
                    return _ExceptionLog;
                }
                // This runs under the lock, so concurrent first callers construct at most one log;
                // the second null check above returns the first thread's instance.
                ExceptionLog exceptionLog = new ExceptionLog(Kernel_Serialiser.Get(depth + 1));
                 _ExceptionLog = exceptionLog;
            }
            return _ExceptionLog;
        }

        public static void Clear()
        {
            _ExceptionLog = null;
        }

        public static void Rebind(ExceptionLog value)
        {
            _ExceptionLog = value;
        }
    }
}
