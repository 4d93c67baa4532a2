/*
 * Drives the featured radio page. Its stations are the injected groupings' featured set, and
 * loading initialises those groupings. Two commands navigate to the RadioStations view, one with a
 * group id and one without. A welcome-message flag is stored in the settings service rather than
 * in a field.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Radio.Groups;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.Views.Radio;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities.Collections;

namespace Nokia.Entertainment.Music.Client.ViewModels.Radio
{
    internal sealed class RadioTopStationsViewModel : RadioViewModelBase
    {
        /// <summary>
        /// This is the settings key under which the welcome-message flag is saved.
        /// </summary>
        private const string WelcomeMessageHiddenKey = "WelcomeMessageHiddenKey";

        public RadioTopStationsViewModel(IDispatcher dispatcher, IUserEntitlements userEntitlements)
            : base(dispatcher, userEntitlements)
        {
            // Both handlers navigate through the Navigation member of the base class.
            StationGroupCommand = new DelegateCommand<string>(OnStationGroupCommand);
            StationGroupMoreCommand = new DelegateCommand(OnStationGroupMoreCommand);
        }

        public override OptimisedObservableCollection<ObservableRadioStation> RadioStations
        {
            get { return MixGroupings.FeaturedStations; }
        }

        protected override RadioPlaySource RadioSource
        {
            get { return RadioPlaySource.Featured; }
        }

        [Inject]
        public ISettingsService SettingsService { private get; set; }

        [Inject]
        public IMixGroupings MixGroupings { private get; set; }

        public ICommand StationGroupCommand { get; private set; }

        public ICommand StationGroupMoreCommand { get; private set; }

        public bool IsWelcomeMessageHidden
        {
            get
            {
                // The flag is read from settings on every access, so nothing is cached here.
                return SettingsService.Get<bool>(WelcomeMessageHiddenKey);
            }

            private set
            {
                // An unchanged value skips both the save and the property-changed notification.
                if (IsWelcomeMessageHidden.Equals(value))
                {
                    return;
                }

                SettingsService.Save(WelcomeMessageHiddenKey, value);
                OnPropertyChanged("IsWelcomeMessageHidden");
            }
        }

        public override bool ShowDelete
        {
            get { return false; }
        }

        public override bool ShowOffline
        {
            get { return true; }
        }

        public override bool ShowRefresh
        {
            get { return false; }
        }

        protected async override Task<bool> LoadDataHook()
        {
            // The result of the groupings' initialisation is passed through as the load result.
            return await MixGroupings.InitialiseAsync();
        }

        private void OnStationGroupMoreCommand()
        {
            Navigation.NavigateTo<RadioStations>();
        }

        private void OnStationGroupCommand(string id)
        {
            // The group id travels as navigation parameters, while the "more" command navigates
            // without any.
            INavigationParameters parameters = NavigationParameters.ForId(id);
            Navigation.NavigateTo<RadioStations>(parameters);
        }

    }
}
