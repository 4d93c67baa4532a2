/*
 * Backs the radio browse page with station groups. The groups and the current stations are read
 * straight from the injected IMixGroupings, and the selected group is pushed back to it.
 * SelectAndLoad awaits LoadData and then chooses a group by id or falls back to the first one.
 * LoadDataHook hands initialisation to MixGroupings.InitialiseAsync.
 */
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Radio.Groups;
using Nokia.Entertainment.Music.Client.Views.Radio;
using Nokia.Music.Features.Account.Entitlements;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.ViewModels.Radio
{
    internal sealed class RadioStationsViewModel : RadioViewModelBase
    {
        public RadioStationsViewModel(IDispatcher dispatcher, IUserEntitlements userEntitlements) : base(dispatcher, userEntitlements)
        {
        }

        [Inject]
        public IMixGroupings MixGroupings { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        public OptimisedObservableCollection<MixGroup> MixGroups
        {
            get
            {
                return MixGroupings.Groups;
            }
        }

        public override OptimisedObservableCollection<ObservableRadioStation> RadioStations
        {
            get
            {
                // Returns the groupings' collection itself, so this view model keeps no separate
                // station list.
                return MixGroupings.CurrentStations;
            }
        }

        protected override RadioPlaySource RadioSource
        {
            get { return RadioPlaySource.Browse; }
        }

        private string _selectedStationGroupName;
        public string SelectedStationGroupName
        {
            get { return _selectedStationGroupName; }
            private set { SetProperty(ref _selectedStationGroupName, value); }
        }

        private MixGroup _selectedStationGroup;
        public MixGroup SelectedStationGroup
        {
            get { return _selectedStationGroup; }
            set
            {
                // The name and the groupings are updated only when SetProperty reports a change,
                // so assigning the same group again does nothing. A null group gives an empty name
                // and is still passed to Select.
                if (SetProperty(ref _selectedStationGroup, value))
                {
                    SelectedStationGroupName = null == _selectedStationGroup ? string.Empty : _selectedStationGroup.Name;
                    MixGroupings.Select(_selectedStationGroup);
                }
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

        /// <summary>
        /// The method is async void, so callers cannot await it, and the group is chosen only after
        /// LoadData completes.
        /// </summary>
        public async void SelectAndLoad(string id)
        {
            await LoadData();

            // With no id, an existing selection is kept and otherwise the first group is taken. An
            // empty MixGroups leaves the selection null.
            if (string.IsNullOrEmpty(id))
            {
                if (null == SelectedStationGroup)
                {
                    SelectedStationGroup = MixGroups.FirstOrDefault();
                }

                return;
            }

            // An id that matches no group falls back to the first group, for example id "x" among
            // groups "a" and "b" selects "a".
            SelectedStationGroup = MixGroups.FirstOrDefault(x => x.Id == id) ?? MixGroups.FirstOrDefault();
        }

        public override void LogSnapView(string callingType)
        {
            base.LogSnapView(callingType);
            // The base logging runs first, then the analytics event records the calling type.
            MusicAnalytics.LogAction(AnalyticsEventType.SnapViewActivated, callingType);
        }

        protected override Task<bool> LoadDataHook()
        {
            return MixGroupings.InitialiseAsync();
        }

    }
}
