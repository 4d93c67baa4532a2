/*
 * Maintains the radio screen's station collections: the mix groups, the stations of the selected
 * group, the stations linked to the playing artist, and a featured set of at most five.
 * InitialiseCore and the territory handler load groups from the request cache, and Select loads
 * one group's stations into CurrentStations. The injected property setters subscribe to player,
 * visibility, configuration and territory events, so work is driven by those events. A playlist
 * item change is processed on a background dispatch only while the view is visible; otherwise a
 * flag defers it until visibility returns. Collection updates are marshalled back through
 * Dispatch.ToUi.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Configuration;
using Nokia.Entertainment.Music.Client.Models.Image;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using Nokia.Music.Features.Platform;

#endregion

namespace Nokia.Entertainment.Music.Client.Models.Radio.Groups
{
    using Mix = Nokia.Music.Types.Mix;
#nullable disable

    internal sealed class MixGroupings : InitialisableLockBase, IMixGroupings
    {
        #region Fields

        /// <summary>
        /// Upper bound on FeaturedStations and the size of the slot table used when featured
        /// entries are replaced at random.
        /// </summary>
        private const int TopStationsCount = 5;

        #region Static Fields

        /// <summary>
        /// Holds the slot indexes 0 to 4; each featured update shuffles a copy so that successive
        /// replacements land on distinct slots.
        /// </summary>
        private static readonly int[] TopStationsRandomiser;

        /// <summary>
        /// A single Random shared by every instance for all shuffles in this class.
        /// </summary>
        private static readonly Random Random;

        #endregion

        #region Fields

        private IPlayer _player;

        private IVisibilityModel _visibilityModel;

        private MixGroup _selectedGroup;
        /// <summary>
        /// Set when the playing item changes while the view is hidden, so OnVisibilityChanged can
        /// replay the current item once the view is shown.
        /// </summary>
        private bool _uiUpdateRequired;

        #region Fields

        private IApplicationConfiguration _applicationConfiguration;

        private ICulture _culture;

        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Fills TopStationsRandomiser with 0, 1, 2, 3, 4, in slot order.
        /// </summary>
        static MixGroupings()
        {
            Random = new Random();
            TopStationsRandomiser = new int[TopStationsCount];
            for (var i = 0; i < TopStationsCount; i++)
            {
                TopStationsRandomiser[i] = i;
            }
        }

        /// <summary>
        /// Creates the collections up front so bindings see empty, non-null lists before
        /// initialisation completes.
        /// </summary>
        public MixGroupings(IDispatcher dispatcher)
            : base(dispatcher)
        {
            Groups = new OptimisedObservableCollection<MixGroup>();
            FeaturedStations = new OptimisedObservableCollection<ObservableRadioStation>();
            PlayerLinkedStations = new OptimisedObservableCollection<ObservableRadioStation>();
            CurrentStations = new OptimisedObservableCollection<ObservableRadioStation>();
        }

        [Inject]
        public IRadioStationRequestCache RadioStationRequestCache { private get; set; }

        [Inject]
        public IArtistImageProvider ArtistImageProvider { private get; set; }

        [Inject]
        public IApplicationProgress ApplicationProgress { private get; set; }
        #region IApplicationConfiguration

        [Inject]
        public IApplicationConfiguration ApplicationConfiguration
        {
            private get { return _applicationConfiguration; }

            set
            {
                _applicationConfiguration = value;
                // A null assignment skips the subscription; a non-null one makes configuration
                // fetches refill featured stations.
                if (value != null)
                {
                    _applicationConfiguration.ConfigurationFetched += OnApplicationConfigurationFetched;
                }
            }
        }

        #endregion

        #region IVisibilityModel model

        [Inject]
        public IVisibilityModel VisibilityModel
        {
            private get { return _visibilityModel; }

            set
            {
                _visibilityModel = value;
                if (value != null)
                {
                    _visibilityModel.VisibilityChanged += OnVisibilityChanged;
                }
            }
        }

        #endregion

        #region IPlayer

        [Inject]
        public IPlayer Player
        {
            private get { return _player; }
            set
            {
                _player = value;
                if (value != null)
                {
                    _player.PlaylistItemChanged += OnPlaylistItemChanged;
                }
            }
        }

        #endregion

        #region ICulture

        [Inject]
        public ICulture Culture
        {
            private get => _culture;
            set
            {
                _culture = value;
                // Subscribes so a territory change reloads groups and reselects the first group.
                _culture.UserTerritoryChanged += CultureOnUserTerritoryChanged;
            }
        }

        #endregion

        #region Properties

        public OptimisedObservableCollection<ObservableRadioStation> CurrentStations { get; private set; }

        public OptimisedObservableCollection<ObservableRadioStation> PlayerLinkedStations { get; private set; }

        public OptimisedObservableCollection<MixGroup> Groups { get; private set; }

        public OptimisedObservableCollection<ObservableRadioStation> FeaturedStations { get; private set; }

        #endregion

        #region Protected methods

        /// <summary>
        /// Returns true only when at least one group was loaded; a null list from the cache yields
        /// false through the null-conditional check.
        /// </summary>
        protected override async Task<bool> InitialiseCore()
        {
            IList<MixGroup> groups = await RadioStationRequestCache.LoadRadioStationsGroups();
            Groups.ReplaceWith(groups, int.MaxValue);

            // Featured stations are seeded from configuration defaults only when groups exist.
            if (Groups.Count > 0)
            {
                LoadFeaturedStations();
            }

            return groups?.Count > 0;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Does nothing for a null group.
        /// </summary>
        public async Task Select(MixGroup group)
        {
            if (group != null)
            {
                // Recorded before the await so a later Select can supersede this one; for example,
                // selecting A then B before A's list arrives leaves _selectedGroup as B, so A's
                // result is rejected by the Id check below.
                _selectedGroup = group;

                // The progress token is disposed when the method returns, which happens after the
                // awaited load.
                using var token = ApplicationProgress.Begin("Select");
                ;

                // Cleared before loading so the previous group's stations are not shown while the
                // new list is fetched.
                CurrentStations.Clear();
                IList<Mix> mixGroup = await RadioStationRequestCache.LoadRadioStationList(group);
                if (mixGroup != null && _selectedGroup.Id == group.Id)
                {
                    CurrentStations.ReplaceWith(mixGroup.Select(BuildObservableRadioStation), int.MaxValue);
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Wraps a Mix as a radio station bound to the dispatcher; used as a method group in every
        /// projection here.
        /// </summary>
        private ObservableRadioStation BuildObservableRadioStation(Mix x)
        {
            return new ObservableRadioStation(Dispatch, x.ToRadioStation());
        }

        #region Event handlers

        /// <summary>
        /// Runs LoadFeaturedStations on the UI dispatcher so its read of FeaturedStations.Count
        /// happens there.
        /// </summary>
        private async void OnApplicationConfigurationFetched()
        {
            await Dispatch.ToUi(LoadFeaturedStations);
        }

        private async void CultureOnUserTerritoryChanged()
        {
            IList<MixGroup> groups = await RadioStationRequestCache.LoadRadioStationsGroups();
            Groups.ReplaceWith(groups, int.MaxValue);

            if (Groups.Count > 0)
            {
                using var token = ApplicationProgress.Begin("CultureOnUserTerritoryChanged");
                ;

                CurrentStations.Clear();
                IList<Mix> mixGroup = await RadioStationRequestCache.LoadRadioStationList(Groups.First());
                {
                    // Set after the load, so a Select still pending for another group fails its Id
                    // check and its result is dropped.
                    _selectedGroup = Groups.First();

                    if (mixGroup != null)
                    {
                        CurrentStations.ReplaceWith(mixGroup.Select(BuildObservableRadioStation), int.MaxValue);
                    }
                }
            }
        }

        private void OnVisibilityChanged(bool visible)
        {
            // Acts only when an update was deferred and the view has just become visible; it
            // clears the linked stations and replays the player's current item as a fresh change.
            if (_uiUpdateRequired)
            {
                if (visible)
                {
                    PlayerLinkedStations.Clear();
                    OnPlaylistItemChanged(null, _player.CurrentPlaylistItem);
                }
            }
        }

        private void OnPlaylistItemChanged(IPlaylistItem oldPlaylistItem, IPlaylistItem playlistItem)
        {
            // Hidden views only set the flag, so no artist lookups run while nothing is shown.
            if (VisibilityModel.IsCurrentlyVisible)
            {
                Dispatch.ToBackground(() => OnPlaylistItemChangedCore(oldPlaylistItem, playlistItem));
            }
            else
            {
                _uiUpdateRequired = true;
            }
        }

        /// <summary>
        /// Clears linked stations when there is no artist, skips the work when the artist is
        /// unchanged, and otherwise fetches the artist's mixes view to build an artist radio plus
        /// mix stations.
        /// </summary>
        private async Task OnPlaylistItemChangedCore(IPlaylistItem oldPlaylistItem, IPlaylistItem playlistItem)
        {
            _uiUpdateRequired = false;

            if (playlistItem == null || string.IsNullOrEmpty(playlistItem.ArtistName))
            {
                Dispatch.ToUi(() => PlayerLinkedStations.Clear());
                return;
            }

            if (oldPlaylistItem.ArtistNameEquals(playlistItem))
            {
                return;
            }

            ArtistsView view = await RadioStationRequestCache.GetArtistMixesView(playlistItem.ArtistName, playlistItem.ArtistId);
            // Nothing to offer: no view, or radio creation is disabled and there are no mixes.
            if (view == null || (view.IsCreateRadioEnabled == false && (view.Mixes == null || view.Mixes.Count == 0)))
            {
                Dispatch.ToUi(() => PlayerLinkedStations.Clear());
                return;
            }

            var playerLinkedStationsReplacementList = new List<ObservableRadioStation>();
            if (view.IsCreateRadioEnabled)
            {
                var artistName = playlistItem.ArtistName;
                // The artist station is skipped when the player is already playing a playlist
                // named after this artist.
                if (artistName != _player.CurrentPlaylistName)
                {
                    List<string> artists = new List<string> { artistName };
                    var station = new RadioStation
                    {
                        StationType = RadioStationKind.Artist,
                        Name = artistName,
                        TypeData = SerialisationUtility.SerialiseArtists(artists),
                    };
                    var observable = new ObservableRadioStation(Dispatch, station);
                    GetArtistArtwork(observable);
                    playerLinkedStationsReplacementList.Add(observable);
                }
            }

            // Removes duplicate names, keeping the first in view order; for example Rock, Rock,
            // Pop becomes Rock, Pop.
            var mixes = view.Mixes?.GroupBy(x=>x.Name).Select(g=>g.First()).ToList();

            IList<ObservableRadioStation> observableMixStations;
            if (mixes != null && mixes.Count > 0)
            {
                // Takes one more than the featured limit: the last pick goes to the linked list
                // and up to five remain for featured. With eight mixes, six are taken, one is
                // linked and five are offered; with one mix it is linked and none are offered.
                observableMixStations = ToRandomObservables(mixes, TopStationsCount + 1);

                if (observableMixStations.Count > 0)
                {
                    ObservableRadioStation radio = observableMixStations.Last();
                    playerLinkedStationsReplacementList.Add(radio);
                    observableMixStations.Remove(radio);
                }
            }
            else
            {
                observableMixStations = new List<ObservableRadioStation>();
            }

            // When nothing was built, the existing linked stations are left as they are.
            if (playerLinkedStationsReplacementList.Count > 0)
            {
                Dispatch.ToUi(
                    () => PlayerLinkedStations.ReplaceWith(playerLinkedStationsReplacementList, int.MaxValue));
            }

            DispatchFeaturedStationUpdate(observableMixStations, TopStationsCount);
        }

        #endregion

        /// <summary>
        /// Defers the merge to the UI dispatcher because it edits FeaturedStations; the passed list
        /// is modified by the merge.
        /// </summary>
        private void DispatchFeaturedStationUpdate(IList<ObservableRadioStation> observableMixStations, int max)
        {
            Dispatch.ToUi(() =>
            {
                DispatchFeaturedStationUpdateCore(observableMixStations, max);
            });
        }

        private void DispatchFeaturedStationUpdateCore(IList<ObservableRadioStation> observableMixStations, int maxReplacements)
        {
            // Remove currently playing station from featured stations.
            var current = FeaturedStations.FirstOrDefault(x =>
            {
                return x.Name == Player.CurrentPlaylistName;
            }
            );

            if (current != null)
            {
                FeaturedStations.Remove(current);
            }

            // Walks backwards so RemoveAt does not shift entries that are still to be checked;
            // names already featured are dropped.
            for (var i = observableMixStations.Count - 1; i >= 0; i--)
            {
                var newName = observableMixStations[i].Name;
                if (FeaturedStations.Any(x =>
                {
                    return x.Name == newName;
                }))
                {
                    observableMixStations.RemoveAt(i);
                }
            }

            // When nothing new remains but a slot was freed, one random configured default other
            // than the current playlist fills it and the merge ends; without a freed slot the loop
            // below simply runs zero times.
            if (observableMixStations.Count == 0 && current != null)
            {
                if (ApplicationConfiguration.DefaultFeaturedStations != null && ApplicationConfiguration.DefaultFeaturedStations.Any())
                {
                    var mix = ApplicationConfiguration.DefaultFeaturedStations.Where(
                        s =>
                        {
                            return s.Name != Player.CurrentPlaylistName;
                        }
                    )
                    .RandomSingleOrDefault();
                    if (mix != null)
                    {
                        FeaturedStations.Add(BuildObservableRadioStation(mix));
                    }
                }

                return;
            }

            // Clamps to the range 1 to 5, with zero or negative meaning 5; for example 6 becomes
            // 5.
            maxReplacements = maxReplacements <= 0 ? TopStationsCount : Math.Min(maxReplacements, TopStationsCount);

            int[] randomiser = TopStationsRandomiser.OrderBy(x =>
            {
                return Random.Next();
            }).ToArray();

            // Appends while fewer than five are featured, then overwrites shuffled slots; for
            // example with three featured and four new stations, two are appended and the next two
            // replace slots randomiser[2] and randomiser[3], each only if its name is absent from
            // both featured and linked lists.
            int count = Math.Min(maxReplacements, observableMixStations.Count);
            for (var i = 0; i < count; i++)
            {
                var next = observableMixStations[i];
                if (FeaturedStations.Count < TopStationsCount)
                {
                    FeaturedStations.Add(next);
                }
                else if (FeaturedStations.All(x =>
                          {
                              return x.Name != next.Name;
                          }) &&
                         PlayerLinkedStations.All(x =>
                          {
                              return x.Name != next.Name;
                          }))
                {
                    var replaceAt = randomiser[i];
                    FeaturedStations[replaceAt] = next;
                }
            }
        }

        /// <summary>
        /// Artwork is set whenever the lookup completes; a null URL from the provider leaves the
        /// artwork null.
        /// </summary>
        private async void GetArtistArtwork(ObservableRadioStation station)
        {
            var uri = await ArtistImageProvider.GetArtistImageUrl(station.Name);
            station.Artwork200x200 = uri?.OriginalString;
        }

        private void LoadFeaturedStations()
        {
            // Only the shortfall is requested; for example two featured stations means three are
            // needed.
            var needed = TopStationsCount - FeaturedStations.Count;
            if (needed <= 0)
            {
                return;
            }

            if (ApplicationConfiguration.DefaultFeaturedStations != null && ApplicationConfiguration.DefaultFeaturedStations.Any())
            {
                IList<ObservableRadioStation> featured = ToRandomObservables(ApplicationConfiguration.DefaultFeaturedStations, needed);
                DispatchFeaturedStationUpdate(featured, needed);
            }
        }

        /// <summary>
        /// Shuffles first, then drops the current playlist, then takes maxCount, so the filter does
        /// not reduce the count while enough other stations exist.
        /// </summary>
        private IList<ObservableRadioStation> ToRandomObservables(IEnumerable<Mix> stations, int maxCount)
        {
            return
                   stations
                   .OrderBy(x =>
                   {
                       return Random.Next();
                   }).
                       Where(x =>
                       {
                           return x.Name != Player.CurrentPlaylistName;
                       }).Take(maxCount)
                   .Select(BuildObservableRadioStation)
                   .ToList();
        }

        #endregion
    }
}
