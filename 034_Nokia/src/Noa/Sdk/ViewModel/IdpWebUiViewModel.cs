/*
 * Backs the web sign-in page. On construction it loads a wait message and takes the URLs and
 * partner name of the "Microsoft account" provisioning entry from MasterViewModel. SignIn gives a
 * private completion source to a handler chosen by confirmPurchase. A continuation on that source
 * clears IsOperationInProgress and passes the outcome on to the task the caller receives. Only an
 * Ok result also completes MasterViewModel's shared SignInTask; faults pass an error code to
 * SetSignInTaskComplete.
 */
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.Common;
using System.Runtime.CompilerServices;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.ViewModel
{
    //internally used
    class IdpWebUiViewModel : ViewModelBase
    {
        /// <summary>
        /// The handler completes this source, and each SignIn call replaces it with a new one.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _signInTask;
        private string _progressMessage;
        public string ProgressMessage
        {
            get
            {
                return _progressMessage;
            }
            set
            {
                this.SetProperty(ref _progressMessage, value);
            }
        }
        private string _startURL;
        /// <summary>
        /// Api to provide StartURL with set and get accessors.
        /// </summary>
        public string StartURL
        {
            get
            {
                return _startURL;
            }
            set
            {
                _startURL = value;
            }
        }

        private string _endURL;
        /// <summary>
        /// Api to provide EndURL with set and get accessors.
        /// </summary>
        public string EndURL
        {
            get
            {
                return _endURL;
            }
            set
            {
                _endURL = value;
            }
        }
        private bool _isOperationInProgress;
        /// <summary>
        /// Api to provide IsOperationInProgress with set and get accessors.
        /// </summary>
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
        /// <summary>
        /// Api to provide PartnerName with set and get accessors.
        /// </summary>
        public string PartnerName { get; set; }

        internal IdpWebUiViewModel()
        {
            PopulateUiElements();
        }

        private void PopulateUiElements()
        {
            // The message is set before the provisioning check, so it appears even when no
            // provisioning data exists.
            ProgressMessage = StringResourceLoader.GetStringResource("w8_sso_message_please_wait/Text");

            var provisioningData = MasterViewModel.GetInstance().ProvisioningDataUis;
            if (provisioningData == null)
            {
                return;
            }

            // The first entry named exactly "Microsoft account" is used; if none matches, the URLs
            // and PartnerName stay null. Every entry's Name must be non-null, because Equals is
            // called on it.
            for (int count = 0; count < provisioningData.Length; count++)
            {
                if (provisioningData[count].Name.Equals("Microsoft account"))
                {
                    _startURL = provisioningData[count].startURL;
                    _endURL = provisioningData[count].endURL;
                    PartnerName = provisioningData[count].Name;
                    return;
                }
            }
        }
        
        internal void FireSignInResponse(NoaErrorPrivate error)
        {
            // TaskCompletionSource.SetResult throws if the shared task already has a result, so
            // this can succeed only once for that task.
            MasterViewModel.GetInstance().SignInTask.SetResult(error);
        }

        internal Task<NoaErrorPrivate> SignIn(string code, string redirectUri, bool confirmPurchase = false)
        {
            // The caller awaits retTask, the handler completes _signInTask, and the continuation
            // below links the two.
            var retTask = new TaskCompletionSource<NoaErrorPrivate>();

            IsOperationInProgress = true;

            _signInTask = new TaskCompletionSource<NoaErrorPrivate>();
            _signInTask.Task.ContinueWith(
                ((task) => 
                {
                    IsOperationInProgress = false;    
                    switch (task.Status)
                    {
                        case TaskStatus.RanToCompletion:
                            // The caller gets every completed result, whether Ok or an error code;
                            // only Ok also completes the shared task here.
                            retTask.SetResult(task.Result);

                            if (task.Result == NoaErrorPrivate.Ok)
                            {
                                FireSignInResponse(task.Result);
                            }
                            break;
                        case TaskStatus.Canceled:
                            // Cancellation reaches only the caller, and the shared task is left as
                            // it is.
                            retTask.SetCanceled();
                            break;
                        case TaskStatus.Faulted:
                            {
                                var exception = task.Exception;
                                // task.Exception is an AggregateException, and its first inner
                                // exception decides which error code is reported.
                                var internalException = exception.InnerException as NoaInternalException;

                                if (internalException != null)
                                {
                                    
                                    // The AggregateException is passed on unchanged, with the
                                    // NoaInternalException inside it.
                                    retTask.TrySetException(exception);
                                    SetSignInTaskComplete(internalException.Error);
                                }
                                else
                                {
                                    // Any other fault is reported as UnknownError, both to the
                                    // caller and to SetSignInTaskComplete.
                                    retTask.TrySetException(new NoaInternalException(NoaErrorPrivate.UnknownError, null, null));
                                    SetSignInTaskComplete(NoaErrorPrivate.UnknownError);
                                }
                            }
                            break;
                    }
                }));

            // confirmPurchase chooses ConfirmUserHandler with the web-flow type; otherwise
            // IdpSignInHandler.SignInWithAuthorizationCode is used. Both get the code and redirect
            // URI.
            if (confirmPurchase)
            {
                var confirmUserHandler = new Core.ConfirmUserHandler(_signInTask);
                confirmUserHandler.ConfirmUser(ConfirmUserType.WebFlow, code, redirectUri);
            }
            else
            {
                var idpSignInHandler = new Core.IdpSignInHandler(_signInTask);
                idpSignInHandler.SignInWithAuthorizationCode(code, redirectUri, true);
            }
            

            // Returned at once; it completes only after the handler completes _signInTask.
            return retTask.Task;
        }
    }
}
