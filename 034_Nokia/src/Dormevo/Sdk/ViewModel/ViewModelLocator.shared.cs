/*
 * Maps a UI type to a newly constructed view model for that screen, so each call returns a fresh
 * instance.
 */
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Utilities;

namespace Nokia.Dormevo.Sdk.ViewModel
{
    internal class ViewModelLocator
    {
        internal static ViewModelBase GetViewModelInstance(NoaUiInternal uiType)
        {
            // LandingScreen and ReauthScreen share LandingScreenViewModel, TermsUpdate and WeCare
            // share TermsOfServiceViewModel, and ErrorScreen gets a plain ViewModelBase.
            // Constructing IdpSignInUiViewModel reads MasterViewModel at once, so its provisioning
            // data must be ready first.
            switch (uiType)
            {
                case NoaUiInternal.ErrorScreen:
                    return new ViewModelBase();
                case NoaUiInternal.IdpSignInUi:
                    return new IdpSignInUiViewModel();
                case NoaUiInternal.LandingScreen:
                case NoaUiInternal.ReauthScreen:
                    return new LandingScreenViewModel();
                case NoaUiInternal.LinkAccountUi:
                    return new LinkAccountUiViewModel();
                case NoaUiInternal.ShadowAccountUi:
                    return new ShadowAccountUiViewModel();
                case NoaUiInternal.SplashScreen:
                    return new SplashScreenViewModel();
                case NoaUiInternal.TermsUpdate:
                case NoaUiInternal.WeCare:
                    return new TermsOfServiceViewModel();
                case NoaUiInternal.IdpWebUi:
                    return new IdpWebUiViewModel();
                case NoaUiInternal.CreateAccount:
                    return new CreateAccountViewModel();
                // Any UI type not listed returns null, so callers must check the result.
                default:
                    return null;
            }
        }
    }
}
