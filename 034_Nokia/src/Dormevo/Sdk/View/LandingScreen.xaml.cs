using System.Threading.Tasks;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Data;
using Nokia.Noa.Sdk.Utilities;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;

namespace Nokia.Dormevo.Sdk.View
{
    /// <summary>
    /// The Windows sign-in screen ViewContainer opens after the splash screen (its LandingScreen; the phone
    /// screen of that name is Nokia.Noa.Sdk.View.LandingScreen): the account's user name and password, signed
    /// in with the SDK's password grant (SignInHandler). A refused attempt stays on the screen with the SDK's
    /// message for the error; any other outcome ends the sign-in with it (the signed-in session, or the error)
    /// and closes the UI; Cancel ends it as cancelled.
    /// </summary>
    public sealed partial class LandingScreen : DormevoPage
    {
        private ViewContainer _parent;

        public LandingScreen()
        {
            InitializeComponent();
        }

        internal override void GoBack(int numberOfUis = 1)
        {
            _parent.GoBack(numberOfUis);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            _parent = ViewContainer.GetInstance();
            base.OnNavigatedTo(e);
        }

        private void OnSignInButtonClick(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(UserNameField.Text) || string.IsNullOrEmpty(PasswordField.Password))
            {
                ErrorText.Text = NoaErrorPrivate.InvalidCredentials.MapErrorToString();
                return;
            }

            ErrorText.Text = string.Empty;
            SignInButton.IsEnabled = false;
            var attempt = new TaskCompletionSource<NoaErrorPrivate>();
            attempt.Task.ContinueWith(OnSignInCompleted, TaskScheduler.FromCurrentSynchronizationContext());
            new SignInHandler(attempt).SignInNoA(new AuthenticationData { EmailOrUserName = UserNameField.Text, Password = PasswordField.Password }, true);
        }

        private void OnSignInCompleted(Task<NoaErrorPrivate> attempt)
        {
            SignInButton.IsEnabled = true;
            if (attempt.Status == TaskStatus.RanToCompletion && IsRetryable(attempt.Result))
            {
                ErrorText.Text = attempt.Result.MapErrorToString();
                return;
            }

            // The sign-in controller's task takes the outcome (a fault, e.g. a refused client, as a fault).
            if (attempt.Status == TaskStatus.RanToCompletion)
            {
                _parent.SignInTask.TrySetResult(attempt.Result);
            }
            else
            {
                _parent.SignInTask.TrySetException(attempt.Exception.InnerExceptions);
            }

            _parent.Close();
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            _parent.SignInTask.TrySetResult(NoaErrorPrivate.SignInCancelled);
            _parent.Close();
        }

        /// <summary>Errors the user can put right on this screen: wrong credentials, or no connection.</summary>
        private static bool IsRetryable(NoaErrorPrivate error)
        {
            return error == NoaErrorPrivate.InvalidCredentials || error == NoaErrorPrivate.NotAuthorised || error == NoaErrorPrivate.InvalidMessageFormat
                || error == NoaErrorPrivate.AccountLocked || NoaUtility.IsErrorInNetwork(error);
        }
    }
}
