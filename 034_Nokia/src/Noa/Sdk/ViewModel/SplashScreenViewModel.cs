/*
 * Runs the splash screen while provisioning data is read. DownloadProvisioningContent turns on
 * IsOperationInProgress, starts TryProvisioningDataRead, and a continuation sorts the outcome. The
 * three disk and I/O error codes become a faulted task and a SetSignInTaskComplete call. Any other
 * code is stored on MasterViewModel and shows the error grid when it is not Ok. An Ok code also
 * starts parsing of the content, and the code is returned as the task's result.
 */
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.ViewModel
{
    class SplashScreenViewModel: ViewModelBase
    {
        private bool _isOperationInProgress = false;
        public bool IsOperationInProgress
        {
            get
            {
                return _isOperationInProgress;
            }
            set
            {
                this.SetProperty(ref _isOperationInProgress, value);
            }
        }
        private bool _isErrorGridVisible = false;
        public bool IsErrorGridVisible
        {
            get
            {
                return _isErrorGridVisible;
            }
            set
            {
                this.SetProperty(ref _isErrorGridVisible, value);
            }
        }
        internal SplashScreenViewModel()
        { }

        internal void FireSignInResponse(NoaErrorPrivate error)
        {
            // SetResult throws if MasterViewModel's shared SignInTask already has a result.
            MasterViewModel.GetInstance().SignInTask.SetResult(error);
        }

        internal Task<NoaErrorPrivate> DownloadProvisioningContent()
        {
            //This task just returns worker thread result. 
            //Callers to wait for response on this.

            var retTask = new TaskCompletionSource<NoaErrorPrivate>();
            IsOperationInProgress = true;
            //this task will return to caller with Ok or error
            var provCompletionTask = new TaskCompletionSource<NoaErrorPrivate>();

            // The same handler instance is later passed to ParseProvisioningContent, so parsing
            // works on the data this handler read.
            var provisioningDataHandler = new ProvisioningDataHandler();

            var provTask = provisioningDataHandler.TryProvisioningDataRead(false);
            provTask.ContinueWith(
                ((task) => 
                {
                    // Cleared before the outcome is examined, whatever the task status.
                    IsOperationInProgress = false;
                    switch (task.Status)
                    {
                        case TaskStatus.RanToCompletion:
                        {
                            

                            // These three codes are treated as fatal: the caller gets a
                            // NoaInternalException carrying the code instead of a result.
                            if (task.Result == NoaErrorPrivate.GenericIOError ||
                                task.Result == NoaErrorPrivate.DiskAccessDenied ||
                                task.Result == NoaErrorPrivate.InsufficientDiskSpace)
                            {
                                provCompletionTask.SetException(new NoaInternalException(task.Result, null, null));
                                
                                SetSignInTaskComplete(task.Result);
                            }
                            else
                            {
                                // Any other code that is not Ok, such as UnknownError, still
                                // completes normally with that code but makes the error grid
                                // visible.
                                IsErrorGridVisible = (task.Result != NoaErrorPrivate.Ok);
                                MasterViewModel.GetInstance().ProvisioningDataDownloadStatus = task.Result;

                                // Parsing runs only for Ok, and only after the status has been
                                // stored.
                                if (MasterViewModel.GetInstance().ProvisioningDataDownloadStatus == NoaErrorPrivate.Ok)
                                {
                                    MasterViewModel.GetInstance().ParseProvisioningContent(provisioningDataHandler);
                                }

                                provCompletionTask.SetResult(task.Result);
                            }
                        }
                            break;
                        case TaskStatus.Canceled:
                            // Cancellation reaches only the caller; SetSignInTaskComplete is not
                            // called.
                            provCompletionTask.SetCanceled();
                            break;
                        case TaskStatus.Faulted:
                        {
                            var exception = task.Exception;
                            // The first inner exception of the AggregateException decides which
                            // error code is reported.
                            var internalException = exception.InnerException as NoaInternalException;

                            if (internalException != null)
                            {
                                //Wrap both entries to be on same side
                                provCompletionTask.TrySetException(exception);                                
                                SetSignInTaskComplete(internalException.Error);
                            }
                            else
                            {
                                //Wrap both entries to be on same side
                                provCompletionTask.TrySetException(new NoaInternalException(NoaErrorPrivate.UnknownError, null, null));
                                // Any other fault is reported as UnknownError to both the caller
                                // and SetSignInTaskComplete.
                                SetSignInTaskComplete(NoaErrorPrivate.UnknownError);
                            }
                        }
                            break;
                    }                                        
                }));



            // Callers await this task, and only the continuation above completes it.
            return provCompletionTask.Task;
        }
    }
}
