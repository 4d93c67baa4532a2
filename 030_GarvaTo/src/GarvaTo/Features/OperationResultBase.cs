/*
 * Base for operation results, pairing a status of type T with an optional error code; each
 * subclass decides what counts as a failure.
 */
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features
{
    public abstract class OperationResultBase<T>
    {
        public OperationResultBase(T status, string errorCode = null)
        {
            Status = status;
            ErrorCode = errorCode;
        }

        public abstract bool IsFailure { get; }

        public T Status { get; set; }

        public string ErrorCode { get; set; }
    }
}
