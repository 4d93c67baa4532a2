/*
 * Completes a web-based sign-in by passing an authorization code and redirect URI to the engine,
 * along with the selected identity provider's Id and Name. The response handler turns error codes
 * into messages, clears the shared progress and overlay flags on the dispatcher, and then raises
 * SignInCompleted.
 */
namespace Nokia.Noa.Sdk.ViewModel
{
    using System;
    using System.Windows;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.Interface;
    using Nokia.Noa.Sdk.Localization;
    using Nokia.Noa.Sdk.Utilities;

    public class WebFlowViewModel : ViewModelBase
    {
        internal event NoaGenericResponseHandler SignInCompleted;

        internal void SignIn(string code, string redirectUri)
        {
            try
            {
                NoaEngine.Instance.SignInCompleted += this.SignInResponseHandler;
                // SelectedIdentityProvider comes from the shared master view model, so a provider
                // must be selected before SignIn is called.
                NoaEngine.Instance.SignInWithAuthorizationCode(code, redirectUri, SelectedIdentityProvider.Id, SelectedIdentityProvider.Name);
            }
            catch (Exception ex)
            {
                // After the exception text is shown, a synthetic "errorUnknown" ErrorData is sent
                // through the normal handler, which also removes the subscription that may already
                // have been added.
                MessageBox.Show(ex.Message);
                this.SignInResponseHandler(new ErrorData("errorUnknown", string.Empty, string.Empty), null);
            }
        }

        private void SignInResponseHandler(ErrorData errorData, Account account)
        {
            ErrorStatus error;

            NoaEngine.Instance.SignInCompleted -= this.SignInResponseHandler;

            if (errorData != null)
            {
                error = errorData.ClientErrorCode();

                if (!this.HandleError(error))
                {
                    this.HandleGenericError(error);
                }
            }

            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // The chained assignment clears both shared flags before any listener runs.
                this.IsOperationInProgress = this.IsOverlayCanvasVisible = false;

                if (this.SignInCompleted != null)
                {
                    this.SignInCompleted(errorData);
                }
            });
        }

        private bool HandleError(ErrorStatus error)
        {
            bool handled = true;
            string message = string.Empty;
            string title = string.Empty;

            switch (error)
            {
                // Marking this code as unhandled sends it to HandleGenericError, which does not
                // map it either, so no message box appears for it.
                case ErrorStatus.E_INSUFFICIENT_DISK_SPACE:
                    handled = false;
                    break;

                // A failed purchase-confirmation sign-in reuses the same title and message strings
                // that the account view model shows for invalid credentials.
                case ErrorStatus.E_CONFIRM_PURCHASE_SIGN_IN_FAILED:
                    message = StringLibrary.A125;
                    title = StringLibrary.A124;
                    break;

                default:
                    handled = false;
                    break;
            }

            if (handled == true)
            {
                this.NotifyUserInDispatcher(message, title, false);
            }

            return handled;
        }
    }
}
