using Nokia.Dormevo.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.ViewModel
{
    internal class ViewModelLocator
    {
        /// <summary>
        /// Maps each page type to a new view model; several page types share one class. An unlisted
        /// type returns null, so callers must check before binding.
        /// </summary>
        internal static ViewModelBase GetViewModelInstance(DormevoUiInternal uiType)
        {
            switch (uiType)
            {
                case DormevoUiInternal.ErrorScreen:
                    // The error screen only needs the base view model's shared behaviour.
                    return new ViewModelBase();
                case DormevoUiInternal.IdpSignInUi:
                    return new IdpSignInUiViewModel();
                case DormevoUiInternal.LandingScreen:
                case DormevoUiInternal.ReauthScreen:
                    return new LandingScreenViewModel();
                case DormevoUiInternal.LinkAccountUi:
                    return new LinkAccountUiViewModel();
                case DormevoUiInternal.ShadowAccountUi:
                    return new ShadowAccountUiViewModel();
                case DormevoUiInternal.SplashScreen:
                    return new SplashScreenViewModel();
                case DormevoUiInternal.TermsUpdate:
                case DormevoUiInternal.WeCare:
                    return new TermsOfServiceViewModel();
                case DormevoUiInternal.IdpWebUi:
                    return new IdpWebUiViewModel();
                case DormevoUiInternal.CreateAccount:
                    return new CreateAccountViewModel();
                default:
                    return null;
            }
        }
    }
}
