/*
 * Keeps a short list of recent radio stations from the radio data context in step with what the UI
 * shows, and puts a placeholder entry first after each completed reload. Reloads run through the
 * dispatcher and are serialized by a one-slot semaphore. They are triggered by the base class's
 * load hook, by playlist changes and by regained connectivity. Removal events from the data
 * context drop matching entries directly. The play command either starts play-me radio or sends
 * the user to add favourites.
 */
namespace Nokia.Entertainment.Music.Client.ViewModels.Radio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Commands;
    using Nokia.Music.Features.Account.Entitlements;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.Utilities.Collections;
    using Models.Favourites;
    using Models.Radio.Data;
    using Views.Favourites;

    internal sealed class RadioRecentMixesViewModel : RadioViewModelBase
    {
        /// <summary>
        /// Limits both the request to the data context and the merged list; the placeholder is
        /// inserted after trimming, so the list can hold six entries.
        /// </summary>
        private const int MaximumStations = 5;
        /// <summary>
        /// One slot, so only one reload changes RadioStations at a time.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
        private IRadioDataContext _radioDataContext;

        public RadioRecentMixesViewModel(IDispatcher dispatcher, IUserEntitlements userEntitlements)
            : base(dispatcher, userEntitlements)
        {
            this.PlayMeCommand = new DelegateCommand(this.OnPlayMeCommand);
        }

        [Inject]
        public IFavouriteChecker FavouriteChecker
        {
            private get;
            set;
        }

        [Inject]
        public IRadioDataContext RadioDataContext
        {
            private get
            {
                return this._radioDataContext;
            }

            set
            {
                this._radioDataContext = value;
                // The handler is attached on each assignment, so removals in the context reach
                // OnStationRemoved.
                this._radioDataContext.StationRemoved += this.OnStationRemoved;
            }
        }

        public ICommand PlayMeCommand { get; private set; }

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

        protected override RadioPlaySource RadioSource
        {
            get { return RadioPlaySource.RecentStations; }
        }

        protected async override Task<bool> LoadDataHook()
        {
            // The reload runs through the dispatcher; the hook reports true whether or not the
            // reload got the semaphore.
            await this.Dispatch.ToUiLazy(async () => await this.ReloadRecentRadioStationsCore());
            return true;
        }

        private async Task ReloadRecentRadioStationsCore()
        {
            // If another reload holds the slot for over a second, this one returns and leaves the
            // list unchanged.
            if (!await this._semaphore.WaitAsync(1000))
            {
                return;
            }

            try
            {
                var newRadioStations = await this.RadioDataContext.RecentRadioStations(MaximumStations);
                if (this.RadioStations.Count == 0)
                {
                    this.RadioStations.ReplaceWith(newRadioStations.Select(x => new ObservableRadioStation(this.Dispatch, x)));
                }
                else
                {
                    var actualStationsCount = newRadioStations.Count;

                    // Merges by position: existing [X, B] and new [A, B], where X differs from A,
                    // gives [A, X, B] at i=0, [A, B, X, B] at i=1, and trimming then leaves [A,
                    // B].
                    for (int i = 0; i < actualStationsCount; i++)
                    {
                        if (i >= this.RadioStations.Count)
                        {
                            this.RadioStations.Add(new ObservableRadioStation(this.Dispatch, newRadioStations[i]));
                        }
                        else
                        {
                            // A matching entry keeps its existing wrapper instead of being
                            // rebuilt.
                            if (!this.EssentiallyEqual(newRadioStations[i], this.RadioStations[i].RadioStation))
                            {
                                this.RadioStations.Insert(i, new ObservableRadioStation(this.Dispatch, newRadioStations[i]));
                            }
                        }
                    }

                    // Inserted mismatches push stale entries to the end, where this loop removes
                    // them down to the new count and never above the maximum.
                    while (this.RadioStations.Count > actualStationsCount || this.RadioStations.Count > MaximumStations)
                    {
                        this.RadioStations.RemoveAt(this.RadioStations.Count - 1);
                    }
                }

                // The placeholder is missing on first load or after trimming removed it; otherwise
                // it is moved back to index 0.
                if (!this.RadioStations.Any(x => x is ObservableRadioStationPlaceholder))
                {
                    this.RadioStations.Insert(0, new ObservableRadioStationPlaceholder(this.Dispatch));
                }
                else
                {
                    var placeholder = this.RadioStations.FirstOrDefault(x => x is ObservableRadioStationPlaceholder);
                    var idx = this.RadioStations.IndexOf(placeholder);
                    this.RadioStations.Move(idx, 0);
                }
            }
            finally
            {
                this._semaphore.Release();
            }            
        }

        /// <summary>
        /// Treats stations as the same when TypeData matches ordinally and both or neither are
        /// Streaming, so any two non-streaming statuses count as equal.
        /// </summary>
        private bool EssentiallyEqual(RadioStation recentStation, RadioStation radioStation)
        {
            if (!string.Equals(recentStation.TypeData, radioStation.TypeData, StringComparison.Ordinal))
            {
                return false;
            }

            return (recentStation.OfflineStatus == OfflineStationStatus.Streaming) == (radioStation.OfflineStatus == OfflineStationStatus.Streaming);
        }

        protected async override void OnPlaylistChanged()
        {
            // Changes before the first load are ignored, since loading fills the list anyway.
            if (!this.Loaded) return;
            await this.LoadDataHook();            
        }

        private void OnStationRemoved(RadioStation radioStation)
        {
            // SingleOrDefault throws if more than one entry matches.
            var instance = this.RadioStations.SingleOrDefault(x => this.EssentiallyEqual(x.RadioStation, radioStation));

            if (instance != null)
            {   
                this.RadioStations.Remove(instance);
            }
        }

        private async void OnPlayMeCommand()
        {
            bool? favouritesCheck = await this.FavouriteChecker.UserHasAtLeastOneFavouriteAsync();
            // An unknown (null) result counts as having favourites, so play-me is tried.
            bool canPlayMe = !favouritesCheck.HasValue || favouritesCheck.Value;

            if (canPlayMe)
            {  
                await this.RadioPlayer.PlayMeAsync(RadioPlaySource.RecentStationsPlayMe);
            }
            else
            {  
                this.Navigation.NavigateTo<AddFavouritesForPlayMeForPlayMeView>();
            }
        }

        protected async override Task NetworkStatusChangedHook()
        {
            // Only a regained connection reloads; losing it leaves the list as it is.
            if (this.InternetAvailable)
            {
                await this.LoadDataHook();
            }
        }

        /// <summary>
        /// Wraps a new, empty RadioStation so the list holds a non-station entry, which each reload
        /// keeps first.
        /// </summary>
        internal sealed class ObservableRadioStationPlaceholder : ObservableRadioStation
        {
            public ObservableRadioStationPlaceholder(IDispatcher dispatcher)
                : base(dispatcher, new RadioStation())
            {
            }
        }
    }
}
