namespace Nokia.Music.Features.Extensions
{
    using System.IO;

    /// <summary>
    /// Tells the causes of I/O failures apart.
    /// </summary>
    public static class IOExceptionExtensions
    {
        private const int ErrorHandleDiskFull = 0x27;

        private const int ErrorDiskFull = 0x70;

        private const int NoSpaceLeftOnDevice = 28;

        /// <summary>
        /// Tells whether the failure is a full disk (the Windows disk-full errors, or ENOSPC where
        /// the runtime reports the raw error number).
        /// </summary>
        public static bool IsDiskFullError(this IOException exception)
        {
            int code = exception.HResult & 0xFFFF;
            return code == ErrorDiskFull || code == ErrorHandleDiskFull || exception.HResult == NoSpaceLeftOnDevice;
        }
    }
}
