/*
 * Drives the terms-of-service screens. FetchTosUris asks TermsOfServiceHandler for the HTML terms
 * and privacy-policy addresses and exposes them. AcceptServiceTerms records the user's acceptance,
 * and UpdateTosStatusToClient finishes MasterViewModel.SignInTask with Ok or TermsUpdateCancelled.
 * Both handler-backed methods pass normal results straight to the returned task and cancel it on
 * cancellation. On failure they fault it and report the code through SetSignInTaskComplete, except
 * for certain InvalidClientConfiguration cases.
 */
using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Nokia.Noa.Sdk.Common;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Data;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Data;

namespace Nokia.Dormevo.Sdk.ViewModel
{
    internal class TermsOfServiceViewModel : ViewModelBase {
        private bool _isOperationInProgress;

        [DataMember]
        public bool IsOperationInProgress {
            get { return _isOperationInProgress; }
            set { SetProperty(ref _isOperationInProgress, value); }
        }
        internal string TermsOfUseUrl { get; private set; }

        internal string PrivacyPolicyUrl { get; private set; }
        
        internal TermsOfServiceViewModel() {
        }

        internal Task<NoaErrorPrivate> FetchTosUris(TermsType type, bool useProfileLocale = false) {
            IsOperationInProgress = true;
            // Both addresses are emptied first, so a failed or non-Ok fetch leaves empty strings
            // rather than the previous call's values.
            TermsOfUseUrl = string.Empty;
            PrivacyPolicyUrl = string.Empty;

            TaskCompletionSource<NoaErrorPrivate> retTask = new TaskCompletionSource<NoaErrorPrivate>();
            TermsOfServiceHandler handler = new TermsOfServiceHandler();

            // The format is fixed to HTML, and useProfileLocale is passed through to the handler.
            var tosTask = handler.FetchTermsUris(TermsOfServiceUrlFormat.Html, useProfileLocale);
            tosTask.ContinueWith(task => {
                if (task.Status == TaskStatus.RanToCompletion) {
                    if (task.Result == NoaErrorPrivate.Ok) {
                        // The handler keeps the fetched addresses itself, so they are read from
                        // the same instance once its task has finished.
                        TosUrls urls = handler.TosUrls;
                        TermsOfUseUrl = urls.TermsOfServiceUri;
                        PrivacyPolicyUrl = urls.PrivacyPolicyUri;
                    }

                    // Non-Ok codes are returned as results rather than exceptions, and they leave
                    // both addresses empty.
                    retTask.SetResult(task.Result);
                } else if (task.Status == TaskStatus.Canceled) {
                    IsOperationInProgress = false;
                    retTask.SetCanceled();
                } else if (task.Status == TaskStatus.Faulted) {
                    Exception exception = task.Exception;
                    NoaInternalException dormevoInternalException = exception.InnerException as NoaInternalException;
                    if (dormevoInternalException != null) {
                        retTask.TrySetException(exception);
                        // An InvalidClientConfiguration failure skips SetSignInTaskComplete only
                        // when useProfileLocale is true; e.g. that error with useProfileLocale
                        // false is still reported, and any other error is reported either way. The
                        // caller's task faults in every case.
                        if (dormevoInternalException.Error != NoaErrorPrivate.InvalidClientConfiguration ||
                            !useProfileLocale) {
                            SetSignInTaskComplete(dormevoInternalException.Error);
                        }
                    } else {
                        retTask.TrySetException(new NoaInternalException(
                            NoaErrorPrivate.UnknownError, null, null));
                        SetSignInTaskComplete(NoaErrorPrivate.UnknownError);
                    }
                }
            });
            return retTask.Task;
        }

        internal Task<NoaErrorPrivate> AcceptServiceTerms() {
            IsOperationInProgress = true;

            TaskCompletionSource<NoaErrorPrivate> retTask = new TaskCompletionSource<NoaErrorPrivate>();
            TermsOfServiceHandler handler = new TermsOfServiceHandler();
            // Passing true marks the terms as accepted.
            var tosTask = handler.UpdateTermsAcceptanceStatus(true);
            tosTask.ContinueWith(task => {
                // Logs the result code on normal completion, and otherwise the task status
                // (Canceled or Faulted).
                Logger.Log(this, "AcceptServiceTerms: " + (task.Status == TaskStatus.RanToCompletion ? task.Result.ToString() : task.Status.ToString()));
                if (task.Status == TaskStatus.RanToCompletion) {
                    retTask.SetResult(task.Result);
                } else if (task.Status == TaskStatus.Canceled) {
                    retTask.SetCanceled();
                } else if (task.Status == TaskStatus.Faulted) {
                    Exception exception = task.Exception;
                    NoaInternalException dormevoInternalException = exception.InnerException as NoaInternalException;
                    if (dormevoInternalException != null) {
                        retTask.TrySetException(exception);
                        // Here InvalidClientConfiguration is never reported through
                        // SetSignInTaskComplete, whatever the locale; every other code is
                        // reported.
                        if (dormevoInternalException.Error != NoaErrorPrivate.InvalidClientConfiguration) {
                            SetSignInTaskComplete(dormevoInternalException.Error);
                        }
                    } else {
                        retTask.TrySetException(new NoaInternalException(
                            NoaErrorPrivate.UnknownError, null, null));
                        SetSignInTaskComplete(NoaErrorPrivate.UnknownError);
                    }
                }
            });

            return retTask.Task;
        }

        /// <summary>
        /// Does nothing when MasterViewModel.SignInTask is null; TaskCompletionSource.SetResult
        /// throws if that task is already complete, so this must run at most once per pending
        /// sign-in.
        /// </summary>
        internal void UpdateTosStatusToClient(bool isAccepted) {
            //update the sign in task status to client
            if (null != MasterViewModel.SignInTask) {
                if (isAccepted) {
                    MasterViewModel.SignInTask.SetResult(NoaErrorPrivate.Ok);
                } else {
                    MasterViewModel.SignInTask.SetResult(NoaErrorPrivate.TermsUpdateCancelled);
                }
            }
        }
    }
}
