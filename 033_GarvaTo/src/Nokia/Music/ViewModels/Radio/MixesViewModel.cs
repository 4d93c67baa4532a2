/*
 * View model for the radio mixes screen. On resume it loads mixes through one of two models
 * depending on client type. Tablets and phones fill MixCollection from IMixesModel. Other clients
 * ask IMixGroupsModel, and MixGroups is rebuilt whenever that model raises PropertyChanged for
 * "MixGroups". Commands are created lazily and route to playback, offline download, mix info and
 * group drilldown navigation. A configuration update clears both the bound collections and the
 * models' group lists.
 */
namespace Nokia.Music.ViewModels.Radio
{
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Cirrious.MvvmCross.ViewModels;
    using Commands;
    using Features;
    using Features.ClientSpecific;
    using Features.Extensions;
    using Features.Mixes;
    using Features.UserHistory.Schema;
    using Features.Utilities;
    using Features.Utilities.Logging;
    using Mixes;
    using Navigation;
    using Nokia.Music.Private.Types.Views;
    using Nokia.Music.Strings;
    using Nokia.Music.ViewModels.Radio.MixCollectionTypes;
    using Private.Types;
    using Types;

    public class MixesViewModel : BaseViewModel
    {
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly IUserConfig _userConfig;
        private readonly IMixGroupsModel _mixGroupsModel;
        private readonly IClientDetails _clientDetails;
        private MixCollection _selectedMixCollection;
        private MvxCommand<MixGroup> _radioGroupDrilldownCommand;
        private IMusicCommand<Mix> _mixesInfoCommand;
        private IAsyncMusicCommand<Mix> _playMixCommand;
        private IAsyncMusicCommand<Mix> _offlineMixCommand;
        private GroupType _groupType;
        private int _numberOfMixes;
        private ObservableCollection<MixGroup> _radioStationGroups;
        private NavigationPage _navigationPageName;

        public IMixesModel MixesModel { get; private set; }

        public ObservableCollection<MixCollection> MixCollection { get; private set; }

        public ObservableCollection<MixGroup> MixGroups
        {
            get
            {
                return this._radioStationGroups;
            }

            set
            {
                this.SetProperty(ref this._radioStationGroups, value, "MixGroups");
            }
        }

        public MixCollection SelectedMixCollection
        {
            get
            {
                return this._selectedMixCollection;
            }

            set
            {
                // SetProperty returns true only when the value actually changes, so reselecting
                // the same collection does not navigate again, and clearing the selection to null
                // never drills down.
                if (this.SetProperty(ref this._selectedMixCollection, value, "SelectedMixCollection") && value != null)
                {
                    this.RadioGroupDrilldownCommand.Execute(value.MixGroup);
                }
            }
        }

        public IAsyncMusicCommand<Mix> PlayMixCommand
        {
            get
            {
                // The command is built on first access and cached, so every binding gets the same
                // instance.
                return this._playMixCommand ?? (this._playMixCommand = new AsyncCommand<Mix>(this.DoPlayFeaturedMixCommandAsync));
            }
        }

        public IAsyncMusicCommand<Mix> OfflineMixCommand
        {
            get
            {
                return this._offlineMixCommand ?? (this._offlineMixCommand = new AsyncCommand<Mix>(this.DoOfflineMixCommandAsync));
            }
        }

        public ICommand RadioGroupDrilldownCommand
        {
            get
            {
                return this._radioGroupDrilldownCommand
                       ?? (this._radioGroupDrilldownCommand = new MvxCommand<MixGroup>(this.DoRadioGroupDrilldownCommand));
            }
        }

        public IMusicCommand<Mix> ShowMixInfoCommand
        {
            get
            {
                return this._mixesInfoCommand
                       ?? (this._mixesInfoCommand = new Command<Mix>(this.DoMixesInfoCommand));
            }
        }

        public override NavigationPage NavigationPageName
        {
            get
            {
                return this._navigationPageName;
            }
        }

        /// <summary>
        /// Both observable collections start empty rather than null, so views can bind before any
        /// load has run.
        /// </summary>
        public MixesViewModel(IUserConfig userConfig, IMixesModel mixesModel, IInitiatePlayback initiatePlayback, IMixGroupsModel mixGroupsModel, IClientDetails clientDetails)
        {
            this.MixesModel = mixesModel;
            this._userConfig = userConfig;
            this._initiatePlayback = initiatePlayback;
            this._mixGroupsModel = mixGroupsModel;
            this.AttachToMixGroupsUpdate();
            this._clientDetails = clientDetails;
            this.MixCollection = new ObservableCollection<MixCollection>();
            this.MixGroups = new ObservableCollection<MixGroup>();
        }

        /// <summary>
        /// Init resets this value to None, so a page name set before Init is lost.
        /// </summary>
        public void SetNavigationPageName(NavigationPage navigationPage)
        {
            this._navigationPageName = navigationPage;
        }

        private void AttachToMixGroupsUpdate()
        {
            // The model's updates are only observed if it derives from NotifyPropertyChangedBase.
            // Otherwise MixGroups stays as it was last set.
            var mixGroupsModelBaseModel = this._mixGroupsModel as NotifyPropertyChangedBase;
            if (mixGroupsModelBaseModel != null)
            {
                mixGroupsModelBaseModel.PropertyChanged += (sender, e) =>
                    {
                        if (e.PropertyName == "MixGroups")
                        {
                            this.LoadStationGroupsCollection();
                        }
                    };
            }
        }

        /// <summary>
        /// The group type and count are used only by the non-tablet, non-phone load in
        /// LoadMixViewModelAsync. Until Init runs they hold their default values.
        /// </summary>
        public void Init(GroupType groupType, int numberOfMixes)
        {
            this._groupType = groupType;
            this._numberOfMixes = numberOfMixes;
            this._navigationPageName = NavigationPage.None;
        }

        protected void DoRadioGroupDrilldownCommand(MixGroup mixGroup)
        {
            this.ShowViewModel<RadioGroupDrilldownViewModel>(mixGroup);
        }

        private void DoMixesInfoCommand(Mix mix)
        {
            // The mix is passed in serialised form, together with this page's name, as navigation
            // parameters.
            this.ShowViewModel<MixInfoViewModel>(new { mix = mix.Serialise(), parentNavigationPageName = this.NavigationPageName });
        }

        private async Task DoOfflineMixCommandAsync(Mix mix)
        {
            Logger.Info(this, "Take mix offline: {0}", mix.Name);
            // The download is recorded against the current navigation analytics before the offline
            // request is awaited.
            this.DownloadAnalyticsCollector.RegisterDownload(mix, this.NavigationAnalyticsCollector.CurrentNavigationAnalytics());
            await this._initiatePlayback.OfflineMix(mix).ConfigureAwait(true);
        }

        private async Task DoPlayFeaturedMixCommandAsync(Mix mix)
        {
            await this._initiatePlayback.PlayMix(mix).ConfigureAwait(true);
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // The handler is attached on each resume, before loading, so a configuration change
            // that arrives during the load is still seen.
            this._userConfig.ConfigurationUpdated += this.OnConfigurationUpdated;
            await this.LoadMixViewModelAsync().ConfigureAwait(continueOnCapturedContext: true);

            // The base resume hook runs only after the mix data has finished loading.
            await base.ResumeHookAsync(suppressNavigation).ConfigureAwait(continueOnCapturedContext: true);
        }

        private void OnConfigurationUpdated(object sender, EventArgs e)
        {
            Logger.Info(this, "Configuration has changed - clearing mixes");

            // The bound collections are cleared on the UI dispatcher. The model lists below are
            // cleared directly on the calling thread.
            Dispatcher.ToUiLazy(() =>
                {
                    this.MixGroups.Clear();
                    this.MixCollection.Clear();
                });

            if (this._mixGroupsModel != null && this._mixGroupsModel.MixGroups != null)
            {
                this._mixGroupsModel.MixGroups.Clear();
            }

            if (this.MixesModel != null && this.MixesModel.CategoryRadioGroups != null)
            {
                this.MixesModel.CategoryRadioGroups.Clear();
                this.MixesModel.FeaturedRadioStations.Clear();
                this.MixesModel.GenreRadioGroups.Clear();
            }
        }

        private async Task LoadMixViewModelAsync()
        {
            this.IsLoading = true;

            // Windows 8 tablets and phones use the categorised MixesModel layout. Every other
            // client type uses the flat group list from the mix groups model.
            if (this._clientDetails.ClientType == UserEventClientType.Windows8Tablet || this._clientDetails.ClientType == UserEventClientType.Phone)
            {
                await this.MixesModel.LoadMixGroups().ConfigureAwait(true);

                // The collection is rebuilt from the model only after the awaited load has
                // finished.
                this.LoadMixCollection();
            }
            else
            {
                // No collection is built here. The results reach MixGroups through the
                // PropertyChanged handler attached in the constructor.
                await this._mixGroupsModel.LoadMixGroups(this._groupType, this._numberOfMixes).ConfigureAwait(true);
            }

            this.IsLoading = false;
        }

        /// <summary>
        /// Entries are built in a fixed order: a featured entry with the flag false, then a header
        /// with the flag true followed by each category group, then the same for genres. For
        /// example, 2 categories and 3 genres give 1 + 1 + 2 + 1 + 3 = 8 entries.
        /// </summary>
        private void LoadMixCollection()
        {
            // Clearing first keeps repeated resumes from appending duplicate sections.
            this.MixCollection.Clear();

            this.MixCollection.Add(new MixCollection(MixGroupExtensions.FeaturedMixGroup(), false));

            // A null group list omits both its header and its entries. An empty list still adds
            // the header.
            if (this.MixesModel.CategoryRadioGroups != null)
            {
                this.MixCollection.Add(new MixCollection(MixGroupExtensions.HeaderMixGroup(Translation.C_MixesCategoriesView), true));

                foreach (var radioGroup in this.MixesModel.CategoryRadioGroups)
                {
                    this.MixCollection.Add(new MixCollection(radioGroup));
                }
            }

            if (this.MixesModel.GenreRadioGroups != null)
            {
                this.MixCollection.Add(new MixCollection(MixGroupExtensions.HeaderMixGroup(Translation.C_MixGenresView), true));

                foreach (var radioGroup in this.MixesModel.GenreRadioGroups)
                {
                    this.MixCollection.Add(new MixCollection(radioGroup));
                }
            }
        }

        private void LoadStationGroupsCollection()
        {
            // A null model list becomes an empty collection. Assigning a new instance makes
            // SetProperty raise a change notification for MixGroups.
            this.MixGroups = new ObservableCollection<MixGroup>(this._mixGroupsModel.MixGroups ?? new System.Collections.Generic.List<MixGroup>());
        }
    }
}
