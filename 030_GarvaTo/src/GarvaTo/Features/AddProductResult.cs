/*
 * Wraps an add-product status and an optional error code. A result is a failure unless its status
 * is Success or AlreadyDownloaded, so a repeat download is not an error.
 */
using Nokia.Music.Types;

namespace GarvaTo.Features
{
    public class AddProductResult : OperationResultBase<AddProductOperationState>
    {
        public AddProductResult(AddProductOperationState status, string errorCode = null) : base(status, errorCode)
        {
        }

        public override bool IsFailure
        {
            get
            {
                return Status != AddProductOperationState.Success &&
                       Status != AddProductOperationState.AlreadyDownloaded;
            }
        }
    }
}
