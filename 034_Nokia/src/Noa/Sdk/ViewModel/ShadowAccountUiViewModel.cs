/*
 * Backs a page whose texts come from AuthData. PopulateUiElements fills in the greeting, login
 * line and checkbox label. SignIn copies the marketing checkbox into AuthData, then calls
 * ConfirmUser or CreateShadowAccount. A continuation links the private completion source given to
 * the handler with the task returned to the caller, and an Ok result also completes
 * MasterViewModel's shared SignInTask. AuthData must be assigned before either method is called.
 */
using System;
using Nokia.Noa.Sdk.Common;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Nokia.Dormevo.Sdk.ViewModel;

namespace Nokia.Noa.Sdk.ViewModel
{
    //internally used
    class ShadowAccountUiViewModel : ViewModelBase
    {

        /// <summary>
        /// The handler completes this source, and each SignIn call replaces it with a new one.
        /// </summary>
        private TaskCompletionSource<NoaErrorPrivate> _signInTask;
        private string _emailOrUserName;

        public string EmailOrUserName
        {
            get { return _emailOrUserName; }
            set
            {
                SetProperty(ref _emailOrUserName, value);
            }
        }
        private bool _isOperationInProgress;
        private string _header;
        public string Header
        {
            get { return _header; }
            set
            {
                SetProperty(ref _header, value);
            }
        }
        private string _loginInfo;
        public string LoginInfo
        {
            get { return _loginInfo; }
            set
            {
                SetProperty(ref _loginInfo, value);
            }
        }
        private string _checkBoxLabelInfo;
        public string CheckBoxLabelInfo
        {
            get { return _checkBoxLabelInfo; }
            set
            {
                SetProperty(ref _checkBoxLabelInfo, value);
            }
        }
        private bool? _isTipsAndOffersCheckBoxChecked;

        public bool? IsTipsAndOffersCheckBoxChecked
        {
            get
            {
                // A null state reads as false, so the .Value read in SignIn cannot throw.
                if (_isTipsAndOffersCheckBoxChecked.HasValue)
                {
                    return _isTipsAndOffersCheckBoxChecked;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                SetProperty(ref _isTipsAndOffersCheckBoxChecked, value);
            }
        }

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
        /// The value is kept on the MasterViewModel singleton rather than here, so it outlives this
        /// view model and any code using that singleton can see it.
        /// </summary>
        internal ConsentType MarketingConsentType
        {
            get
            {
                return MasterViewModel.GetInstance().MarketingConsentType;
            }
            set
            {
                MasterViewModel.GetInstance().MarketingConsentType = value;
            }
        }

        internal AuthenticationData AuthData
        {
            get; set;
        }

        internal ShadowAccountUiViewModel()
        {
        }

        internal void FireSignInResponse(NoaErrorPrivate error)
        {
            // SetResult throws if MasterViewModel's shared SignInTask already has a result.
            MasterViewModel.GetInstance().SignInTask.SetResult(error);
        }

        internal Task<NoaErrorPrivate> SignIn(bool confirmPurchase = false)
        {
            var retTask = new TaskCompletionSource<NoaErrorPrivate>();
            IsOperationInProgress = true;
                        
            // This throws if AuthData was not set, and it must come before the handler calls,
            // which receive AuthData.
            AuthData.MarketingConsent = IsTipsAndOffersCheckBoxChecked.Value;
            _signInTask = new TaskCompletionSource<NoaErrorPrivate>();
            _signInTask.Task.ContinueWith(
                ((task) =>
                {
                    IsOperationInProgress = false;
                    switch (task.Status)
                    {
                        case TaskStatus.RanToCompletion:
                            // The caller gets every completed result; only Ok also completes the
                            // shared task.
                            retTask.SetResult(task.Result);

                            if (task.Result == NoaErrorPrivate.Ok)
                            {
                                FireSignInResponse(task.Result);
                            }
                            break;
                        case TaskStatus.Canceled:
                            // Cancellation reaches only the caller; SetSignInTaskComplete is not
                            // called.
                            retTask.SetCanceled();
                            break;
                        case TaskStatus.Faulted:
                            {
                                var exception = task.Exception;
                                // The first inner exception of the AggregateException decides
                                // which error code is reported.
                                var internalException = exception.InnerException as NoaInternalException;

                                if (internalException != null)
                                {
                                    //Wrap both entries to be on same side
                                    retTask.TrySetException(exception);

                                    // The AggregateException reaches the caller unchanged, while
                                    // the code inside it goes to SetSignInTaskComplete.
                                    SetSignInTaskComplete(internalException.Error);
                                }
                                else
                                {
                                    //Wrap both entries to be on same side
                                    retTask.TrySetException(new NoaInternalException(NoaErrorPrivate.UnknownError, null, null));

                                    // Any other fault is reported as UnknownError to both the
                                    // caller and SetSignInTaskComplete.
                                    SetSignInTaskComplete(NoaErrorPrivate.UnknownError);
                                }
                            }
                            break;
                    }
                }));

            // If confirmPurchase is true, ConfirmUserHandler gets AuthData with the Shadow type;
            // otherwise IdpSignInHandler.CreateShadowAccount gets AuthData.
            if (confirmPurchase)
            {
                var confirmUserHandler = new Core.ConfirmUserHandler(_signInTask);
                confirmUserHandler.ConfirmUser(AuthData, ConfirmUserType.Shadow);
            }
            else
            {
                var idpSignInHandler = new Core.IdpSignInHandler(_signInTask);
                idpSignInHandler.CreateShadowAccount(AuthData);
            }


            // Returned at once; it completes only after the handler completes _signInTask.
            return retTask.Task;
        }

        internal void PopulateUiElements()
        {
            EmailOrUserName = AuthData.EmailOrUserName;
            
            // String.Format puts FirstName into the header resource and PartnerName into the login
            // resource wherever each has a {0} placeholder.
            Header = String.Format(StringResourceLoader.GetStringResource("w8_sso_Idpconsent_header_hello"), AuthData.FirstName);
            LoginInfo = String.Format(StringResourceLoader.GetStringResource("w8_sso_txtlabel_idp_success"), AuthData.PartnerName);
            // The checkbox text is formatted with an empty string, so any {0} placeholder in it
            // disappears.
            CheckBoxLabelInfo = String.Format(StringResourceLoader.GetStringResource("w8_sso_checkbox_smc_02"), string.Empty);
        }
    }
}
