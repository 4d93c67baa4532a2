namespace Nokia.Music.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Private.Types.FTU;

    /// <summary>
    /// Base of the first-time-use screens (start-up and sign-in): works out where the flow goes
    /// next. A user who must sign in (sign-in experience and no full account) goes to the sign-in
    /// screen; everyone else goes to the main screen, which offers genre selection once, the first
    /// time the flow reaches it.
    /// </summary>
    public abstract class FtuBaseViewModel : BaseViewModel
    {
        /// <summary>
        /// The setting MainContainerViewModel writes once the first-time flow has reached it.
        /// </summary>
        internal const string BeenThroughFtuKey = "BeenThroughFTU";

        private readonly IFtuModel _ftuModel;

        private readonly IApplicationSettings _settings;

        private readonly IAccount _account;

        protected FtuBaseViewModel(IFtuModel ftuModel, IApplicationSettings settings, IAccount account)
        {
            this._ftuModel = ftuModel;
            this._settings = settings;
            this._account = account;
        }

        /// <summary>
        /// Gets the screen to show when start-up finds that the user has to sign in.
        /// </summary>
        protected Task<Type> GetNextViewModelWhenSignInRequired()
        {
            return Task.FromResult(typeof(SignInRequiredViewModel));
        }

        /// <summary>
        /// Gets the next screen of the first-time-use flow.
        /// </summary>
        protected async Task<MvxViewModelRequest> GetNextViewModelInFTUFlow()
        {
            await this._ftuModel.InitialiseAsync();
            bool mustSignIn = this._ftuModel.SignInExperience == SigninExperienceEnum.Signin
                && this._account.AccountState != AccountState.FullAccount;
            if (mustSignIn)
            {
                return new MvxViewModelRequest { ViewModelType = await this.GetNextViewModelWhenSignInRequired() };
            }

            var request = new MvxViewModelRequest { ViewModelType = typeof(MainContainerViewModel) };
            if (!this._settings.Value<bool>(BeenThroughFtuKey))
            {
                request.ParameterValues = new Dictionary<string, string> { { "redirectToGenres", bool.TrueString } };
            }

            return request;
        }
    }
}
