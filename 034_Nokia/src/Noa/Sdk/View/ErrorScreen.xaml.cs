using Nokia.Dormevo.Sdk.View;
using Nokia.Dormevo.Sdk.ViewModel;
using Nokia.Noa.Sdk.Core;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Navigation;

namespace Nokia.Noa.Sdk.View
{
    /// <summary>
    /// Shown when a Windows sign-in screen hits an error it cannot handle: tells the user the
    /// sign-in could not be completed; Close ends the sign-in with the error (UnknownError when the
    /// screen passed none) and closes the UI.
    /// </summary>
    public sealed partial class ErrorScreen : DormevoPage
    {
        private ViewContainer _parent;
        private ViewModelBase _viewModel;
        private NoaErrorPrivate _error = NoaErrorPrivate.UnknownError;

        public ErrorScreen()
        {
            InitializeComponent();
            DataContext = _viewModel = ViewModelLocator.GetViewModelInstance(NoaUiInternal.ErrorScreen);
        }

        internal override void GoBack(int numberOfUis = 1)
        {
            _parent.GoBack(numberOfUis);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            _parent = ViewContainer.GetInstance();
            if (e != null && e.Parameter is NoaErrorPrivate)
            {
                _error = (NoaErrorPrivate)e.Parameter;
            }
            ErrorText.Text = _error.MapErrorToString();
            base.OnNavigatedTo(e);
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            _viewModel.SetSignInTaskComplete(_error);
            _parent.Close();
        }
    }
}
