using System;
using Nokia.Noa.Sdk.Data;

namespace Nokia.Noa.Sdk.Core
{
    /// <summary>
    /// Reading or writing the SDK's stored data failed; carries the error to report (disk full,
    /// access denied or a general I/O error).
    /// </summary>
    internal class StorageIOException : Exception
    {
        internal StorageIOException(ErrorData errorData)
            : base(errorData == null ? "Storage I/O error" : errorData.ErrorCode)
        {
            _ErrorData = errorData;
        }

        internal ErrorData _ErrorData { get; private set; }
    }
}
