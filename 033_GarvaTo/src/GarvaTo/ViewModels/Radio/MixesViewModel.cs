/*
 * Loads and presents radio mixes in one of two ways, chosen by client type. Phone clients load mix
 * groups through MixesModel and flatten them into MixCollection: a featured entry, then a header
 * row followed by its category groups, then a header row followed by its genre groups. Other
 * clients configure the mix groups model with the values set by Init and initialise it. MixGroups
 * is then rebuilt from that model's "MixGroups" property change. Loading runs on every resume and
 * again on store configuration updates, which are subscribed in ResumeHookAsync and unsubscribed
 * in PauseHook.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Navigation;
using Nokia.Music.Private.Types;
using Nokia.Music.Private.Types.Views;
using GarvaTo.Strings;
using Nokia.Music.Types;
using GarvaTo.ViewModels.Mixes;
using GarvaTo.ViewModels.Radio.MixCollectionTypes;

namespace GarvaTo.ViewModels.Radio
{
    /// <summary>
    /// View model for mixes view. 
    /// </summary>
    public class MixesViewModel : BaseViewModel
    {
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly ICurrentStoreConfiguration _storeConfig;
        private readonly IMixGroupsModel _mixGroupsModel;
        private MixCollection _selectedMixCollection;
        private MvxCommand<MixGroup> _radioGroupDrilldownCommand;
        private IMusicCommand<Mix> _mixesInfoCommand;
        private IAsyncMusicCommand<Mix> _playMixCommand;
        private IAsyncMusicCommand<Mix> _offlineMixCommand;
        /// <summary>
        /// Group type and mix count come from Init and are copied into the mix groups model on each
        /// non-phone load, so Init has to run before the first resume.
        /// </summary>
        private GroupType _groupType;
        private int _numberOfMixes;
        private ObservableCollection<MixGroup> _radioStationGroups;
        /// <summary>
        /// Init resets this to Unknown, so a page name given through SetNavigationPageName only
        /// lasts if it is set after Init; it is passed to the mix info view as the parent page.
        /// </summary>
        private NavigationPage _navigationPageName;

        public IMixesModel MixesModel { get; private set; }

        public ObservableCollection<MixCollection> MixCollection { get; private set; }

        public ObservableCollection<MixGroup> MixGroups
        {
            get
            {
                return _radioStationGroups;
            }

            set
            {
                SetProperty(ref _radioStationGroups, value);
            }
        }

        public MixCollection SelectedMixCollection
        {
            get
            {
                return _selectedMixCollection;
            }

            set
            {
                // SetProperty returns true only when the value changes, so reselecting the current
                // collection does not navigate again, and setting null never navigates.
                if (SetProperty(ref _selectedMixCollection, value) && value != null)
                {
                    RadioGroupDrilldownCommand.Execute(value.MixGroup);
                }
            }
        }

        public virtual bool ShowRecommendedMixes
        {
            get
            {
                // Virtual so derived views can change it; the value is copied into the mix groups
                // model before each non-phone load.
                return true;
            }
        }

        public IAsyncMusicCommand<Mix> PlayMixCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards, so bindings keep one command object.
                _playMixCommand = _playMixCommand ?? new AsyncCommand<Mix>(DoPlayFeaturedMixCommandAsync);

                return _playMixCommand;
            }
        }

        public IAsyncMusicCommand<Mix> OfflineMixCommand
        {
            get
            {
                _offlineMixCommand = _offlineMixCommand ?? new AsyncCommand<Mix>(DoOfflineMixCommandAsync);

                return _offlineMixCommand;
            }
        }

        public ICommand RadioGroupDrilldownCommand
        {
            get
            {
                _radioGroupDrilldownCommand = _radioGroupDrilldownCommand ?? new MvxCommand<MixGroup>(DoRadioGroupDrilldownCommand);
                return _radioGroupDrilldownCommand;
            }
        }

        public IMusicCommand<Mix> ShowMixInfoCommand
        {
            get
            {
                _mixesInfoCommand = _mixesInfoCommand ?? new Command<Mix>(DoMixesInfoCommand);

                return _mixesInfoCommand;
            }
        }

        public override NavigationPage NavigationPageName
        {
            get
            {
                return _navigationPageName;
            }
        }

        public MixesViewModel(ICurrentStoreConfiguration storeConfig, IMixesModel mixesModel, IInitiatePlayback initiatePlayback, IMixGroupsModel mixGroupsModel)
        {
            MixesModel = mixesModel;
            _storeConfig = storeConfig;
            _initiatePlayback = initiatePlayback;
            _mixGroupsModel = mixGroupsModel;
            // The update hook only attaches when the model derives from NotifyPropertyChangedBase;
            // otherwise MixGroups stays as the empty collection created below.
            AttachToMixGroupsUpdate();

            MixCollection = new ObservableCollection<MixCollection>();
            MixGroups = new ObservableCollection<MixGroup>();
        }

        public void SetNavigationPageName(NavigationPage navigationPage)
        {
            _navigationPageName = navigationPage;
        }

        private void AttachToMixGroupsUpdate()
        {
            var notifyPropertyChanged = _mixGroupsModel as NotifyPropertyChangedBase;

            if (notifyPropertyChanged != null)
            {
                notifyPropertyChanged.PropertyChanged += (sender, e) =>
                {
                    // The property name is matched as a string literal, so renaming the model
                    // property would silently stop the refresh.
                    if (e.PropertyName == "MixGroups")
                    {
                        LoadStationGroupsCollection();
                    }
                };
            }
        }

        public void Init(GroupType groupType, int numberOfMixes)
        {
            _groupType = groupType;
            _numberOfMixes = numberOfMixes;
            _navigationPageName = NavigationPage.Unknown;
        }

        protected void DoRadioGroupDrilldownCommand(MixGroup mixGroup)
        {
            ShowViewModel<RadioGroupDrilldownViewModel>(mixGroup);
        }

        private void DoMixesInfoCommand(Mix mix)
        {
            // The mix is serialised into an anonymous navigation parameter object, together with
            // this view's page name as the parent.
            ShowViewModel<MixInfoViewModel>(new { mix = mix.Serialise(), parentNavigationPageName = NavigationPageName });
        }

        private async Task DoOfflineMixCommandAsync(Mix mix)
        {
            Logger.Info(this, "Take mix offline: {0}", mix.Name);
            // The download is recorded for analytics, with the current navigation context, before
            // the offline request is awaited.
            DownloadAnalyticsCollector.RegisterDownload(mix, NavigationAnalyticsCollector.CurrentNavigationAnalytics());
            await _initiatePlayback.OfflineMix(mix, true);
        }

        private async Task DoPlayFeaturedMixCommandAsync(Mix mix)
        {
            await _initiatePlayback.PlayMix(mix, null);
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Attaching here and detaching in PauseHook keeps one handler per resume/pause cycle,
            // so configuration changes only reload while the view is active.
            _storeConfig.ConfigurationUpdated += OnConfigurationUpdated;
            // The mixes are fully loaded before the base resume logic runs.
            await LoadMixViewModelAsync();
            await base.ResumeHookAsync(suppressNavigation);
        }

        private void OnConfigurationUpdated(object sender, bool b)
        {
            Logger.Info(this, "Configuration has changed - refreshing mixes");
            // The reload is queued onto a background dispatch rather than awaited, because the
            // event handler is synchronous.
            Dispatcher.ToBackground(LoadMixViewModelAsync);
        }

        private async Task LoadMixViewModelAsync()
        {
            IsLoading = true;

            if (ClientDetails.ClientType == UserEventClientType.Phone)
            {
                await MixesModel.LoadMixGroups();
                LoadMixCollection();
            }
            else
            {
                // The model is reset and reconfigured before InitialiseAsync. Its groups reach
                // MixGroups through the property-change handler, not through this method.
                _mixGroupsModel.Reset();
                _mixGroupsModel.GroupType = _groupType;
                _mixGroupsModel.NumberOfMixes = _numberOfMixes;
                _mixGroupsModel.ShowRecommendedMixes = ShowRecommendedMixes;
                await _mixGroupsModel.InitialiseAsync();
            }

            IsLoading = false;
        }

        private void LoadMixCollection()
        {
            // Clearing first means repeated loads rebuild the list instead of appending
            // duplicates.
            MixCollection.Clear();

            // The boolean marks header rows. For example, two category groups and null genre
            // groups give four entries: featured, category header, category one, category two.
            MixCollection.Add(new MixCollection(MixGroupExtensions.FeaturedMixGroup(), false));

            if (MixesModel.CategoryRadioGroups != null)
            {
                MixCollection.Add(new MixCollection(MixGroupExtensions.HeaderMixGroup(Translation.C_MixesCategoriesView), true));

                foreach (var mixGroup in MixesModel.CategoryRadioGroups)
                {
                    MixCollection.Add(new MixCollection(mixGroup, false));
                }
            }

            if (MixesModel.GenreRadioGroups != null)
            {
                MixCollection.Add(new MixCollection(MixGroupExtensions.HeaderMixGroup(Translation.C_MixGenresView), true));

                foreach (var mixGroup in MixesModel.GenreRadioGroups)
                {
                    MixCollection.Add(new MixCollection(mixGroup, false));
                }
            }
        }

        private void LoadStationGroupsCollection()
        {
            // The whole collection is replaced rather than edited in place; a null model list
            // produces an empty collection.
            MixGroups = new ObservableCollection<MixGroup>(_mixGroupsModel.MixGroups ?? new List<MixGroup>());
        }

        public override void PauseHook()
        {
            _storeConfig.ConfigurationUpdated -= OnConfigurationUpdated;
            base.PauseHook();
        }
    }
}
