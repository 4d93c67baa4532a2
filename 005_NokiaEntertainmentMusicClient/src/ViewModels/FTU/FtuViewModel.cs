using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.FTU;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.FTU
{
    /// <summary>
    /// The first-time-use page: the terms, with the user's choices on personalisation (music
    /// analytics) and location, both on until the user clears them. Agreeing stores the agreement
    /// and the choices and carries on with the launch (to the main page).
    /// </summary>
    internal sealed class FtuViewModel : ViewModelBase
    {
        private bool _allowPersonalisation = true;
        private bool _allowLocation = true;
        private bool _isAgreeing;

        public FtuViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
            AgreeCommand = new DelegateCommand(OnAgree, () => !_isAgreeing);
        }

        [Inject]
        public IFirstTimeUse FirstTimeUse { private get; set; }

        [Inject]
        public IApplicationSettingsTablet ApplicationSettingsTablet { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IApplicationLoader ApplicationLoader { private get; set; }

        public DelegateCommand AgreeCommand { get; private set; }

        public bool AllowPersonalisation
        {
            get { return _allowPersonalisation; }
            set { SetProperty(ref _allowPersonalisation, value); }
        }

        public bool AllowLocation
        {
            get { return _allowLocation; }
            set { SetProperty(ref _allowLocation, value); }
        }

        public override void LogSnapView(string callingType)
        {
            base.LogSnapView(callingType);
            MusicAnalytics.LogAction(AnalyticsEventType.SnapViewActivated, callingType, false);
        }

        private async void OnAgree()
        {
            if (_isAgreeing)
            {
                return;
            }

            _isAgreeing = true;
            AgreeCommand.RaiseCanExecuteChanged();
            try
            {
                Logger.Info(this, "Terms agreed (personalisation: {0}, location: {1})", AllowPersonalisation, AllowLocation);
                ApplicationSettingsTablet.SetUserFtuPreferences(AllowPersonalisation, AllowLocation);
                MusicAnalytics.LogAction(AnalyticsEventType.UserHasAgreedToFtuTerms, null, false);
                await ApplicationLoader.HandleLaunch();
            }
            finally
            {
                _isAgreeing = false;
                AgreeCommand.RaiseCanExecuteChanged();
            }
        }
    }
}
