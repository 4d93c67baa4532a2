/*
 * Keeps a list of up to ten artists chosen as mix seeds, and derives from it a mix name, three
 * seed artwork slots and a line of other "featuring" artists. Each add or remove starts background
 * work. That work fetches full artist details to fill in artwork, and peeks at a radio playlist
 * built from the current seeds, recording each peek session id with the seeds that produced it.
 * The collection-changed handler keeps the name, the flags and the seed slots in step with the
 * list. Playing builds a mix, records it as recent, starts playback, then removes dynamic stations
 * for recorded sessions whose seeds differ from the played mix.
 */
using System;

using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Nokia.Music.Commands;
using Nokia.Music.Converters;
using Nokia.Music.Features;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Playables;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Navigation;
using Nokia.Music.Strings;
using Nokia.Music.Types;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Playlists.PlaylistProviders;
using Nokia.Music.Features.Playlists.Types;
using Nokia.Music.ViewModels;

namespace Nokia.Music.ViewModels.Mixes
{
    public sealed class ArtistSeedsViewModel : BaseViewModel, IArtistSeedsModel
    {
        /// <summary>
        /// Cap on Artists: Add ignores artists beyond it, and CanAddArtist turns false once the
        /// count reaches it.
        /// </summary>
        internal const int MaximumNumberOfSeeds = 10;
        /// <summary>
        /// Number of playlist items requested when peeking for featured artists.
        /// </summary>
        internal const int PeekSize = 10;
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly IRadioPlaylistProviderFactory _playlistProviderFactory;
        private readonly IMusicDataContext _musicDataContext;

        private OptimisedObservableCollection<Artist> _artists = new OptimisedObservableCollection<Artist>();
        private IMusicCommand _playMixCommand;
        /// <summary>
        /// Maps each peek session id to the seeds that created it, so sessions not used by the
        /// played mix can be removed afterwards; cleared whenever the list empties.
        /// </summary>
        private Dictionary<string, SeedCollection> _createdSessions;
        private string _mixName;
        private string _featuringArtists;
        /// <summary>
        /// Seed slots store ids, not Artist objects, so the getters look the id up in Artists and
        /// return whatever instance currently holds that id, such as the fuller artist swapped in
        /// after an artwork fetch.
        /// </summary>
        private string _artistSeed1Id;
        private string _artistSeed2Id;
        private string _artistSeed3Id;

        private bool _isPeeking;

        public OptimisedObservableCollection<Artist> Artists 
        {
            get{ return _artists;}
        }

        public ArtistSeedsViewModel(IInitiatePlayback initiatePlayback, IRadioPlaylistProviderFactory playlistProviderFactory, IMusicDataContext musicDataContext)
        {
            _initiatePlayback = initiatePlayback;
            _playlistProviderFactory = playlistProviderFactory;
            _musicDataContext = musicDataContext;
            _createdSessions = new Dictionary<string, SeedCollection>();
            // Every list change flows through this handler, which keeps MixName, the seed slots
            // and the flags current.
            Artists.CollectionChanged += OnArtistsCollectionChanged;
        }

        public string MixName
        {
            get { return _mixName; }
            set { SetProperty(ref _mixName, value, () => MixName); }
        }

        public bool IsPeeking
        {
            get { return _isPeeking; }
            set { SetProperty(ref _isPeeking, value, () => IsPeeking); }
        }

        public string FeaturingArtists
        {
            get { return _featuringArtists; }
            private set { SetProperty(ref _featuringArtists, value, () => FeaturingArtists ); }
        }

        public IMusicCommand PlayMixCommand
        {
            get
            {
                // Created on first access and then reused.
                _playMixCommand = _playMixCommand ?? new Command(DoPlayMixCommand);

                return _playMixCommand;
            }
        }

        private void DoPlayMixCommand()
        {
            Dispatcher.Wrap(Play);
        }

        public bool HasArtists
        {
            get { return Artists.Count > 0; }
        }

        public bool CanAddArtist
        {
            get { return Artists.Count < MaximumNumberOfSeeds; }
        }

        public Artist ArtistSeed1
        {
            get
            { 
                // Returns null for an empty list; otherwise the lookup also yields null when the
                // stored id is no longer in the list.
                if(Artists.Count <= 0)
                {
                    return null;
                }

                return Artists.FirstOrDefault(x => x.Id == _artistSeed1Id);
            }

            // Stores only the id; a null artist stores a null id.
            private set { SetProperty(ref _artistSeed1Id, value?.Id, () => ArtistSeed1); }
        }

        public Artist ArtistSeed2
        {
            get 
            {
                if(Artists.Count <= 0)
                {
                    return null;
                }

                return Artists.FirstOrDefault(x => x.Id == _artistSeed2Id);
            }

            private set { SetProperty(ref _artistSeed2Id, value?.Id, () => ArtistSeed2); }
        }

        public Artist ArtistSeed3
        {
            get 
            {
                if(Artists.Count <= 0)
                {
                    return null;
                }

                return Artists.FirstOrDefault(x => x.Id == _artistSeed3Id);
            }

            private set { SetProperty(ref _artistSeed3Id, value?.Id, () => ArtistSeed3); }
        }

        public void Add(Artist artist)
        {
            // Duplicates and adds past the cap are silently ignored.
            if(Artists.Contains(artist) || Artists.Count >= MaximumNumberOfSeeds)
            {
                return;
            }
            
            // The name is title-cased before adding, so the name generation triggered by the add
            // already sees the converted name.
            artist.Name = (string)new TitlecaseConverter().Convert(artist.Name, typeof(string), null, null);
            Artists.Add(artist);
            // Artwork and the featured-artist peek run in the background; every add starts a fresh
            // peek, and an older peek whose seeds no longer match is discarded.
            Dispatcher.ToBackground(
                async () =>
                {
                    await this.GetArtistArtwork(artist);
                });
            Dispatcher.ToBackground(GetFeaturedArtists);
        }

        private async Task GetArtistArtwork(Artist artist)
        {
            var fullArtist = await MusicClient.GetArtistAsync(artist.Id);

            // With no result the partial artist stays in the list unchanged.
            if (fullArtist == null || fullArtist.Result == null)
            {
                return;
            }

            // A missing 200 thumbnail gets the placeholder for both sizes.
            if (fullArtist.Result.Thumb200Uri == null)
            {
                fullArtist.Result.Thumb200Uri = _dummyArtworkUri;
                fullArtist.Result.Thumb320Uri = _dummyArtworkUri;
            }

            // Swaps the list entry with the same id for the full artist, which raises a collection
            // change.
            Artists.Replace(fullArtist.Result, a => (a.Id == fullArtist.Result.Id));
        }

        public void Clear()
        {
            // Clearing raises a Reset, which nulls the seed slots and refreshes every bound
            // property; featuring text and recorded sessions are reset afterwards.
            Artists.Clear();
            FeaturingArtists = null;
            _createdSessions.Clear();
        }

        public bool Remove(Artist artist)
        {
            var result = false;

            // Only an artist actually in the list triggers a new peek and a true result.
            if(Artists.Contains(artist))
            {
                Artists.Remove(artist);
                Dispatcher.ToBackground(GetFeaturedArtists);
                result = true;
            }

            // An empty list resets featuring text and sessions even when the artist was not found.
            if (Artists.Count == 0)
            {
                FeaturingArtists = null;
                _createdSessions.Clear();
            }

            return result;
        }

        /// <summary>
        /// Initiates playback of a mix seeded with the selected artists.
        /// </summary>
        /// <returns>This only returns once playback has started.</returns>
        public async Task Play()
        {
            // Snapshot of the current name, seeds and first-seed artwork.
            var mix = CreateMix();

            // We want to record immediately, otherwise people might wonder why no recent mixes are showing up after selecting one and
            // then quickly closing the app.
            await AddRecentMix(mix);

            await _initiatePlayback.PlayMix(mix, null);
            // Session cleanup runs only after playback has started, and it compares sessions
            // against this mix's seeds.
            Dispatcher.ToBackground(() => DeleteUnusedSessions(mix));
        }

        private void OnArtistsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The name is regenerated for every kind of change.
            this.GenerateMixName();

            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove)
            {
                RaisePropertyChanged(() => MixName);
                RaisePropertyChanged(() => CanAddArtist);
                RaisePropertyChanged(() => HasArtists);
            }

            // Adds leave the three image slots as they are; any other action reselects them.
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                this.SelectArtistImages();
            }

            // A Reset also refreshes the seed slots, whose backing ids SelectArtistImages has just
            // updated.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                RaisePropertyChanged(() => MixName);
                RaisePropertyChanged(() => ArtistSeed1);
                RaisePropertyChanged(() => ArtistSeed2);
                RaisePropertyChanged(() => ArtistSeed3);
                RaisePropertyChanged(() => CanAddArtist);
                RaisePropertyChanged(() => HasArtists);
            }
        }

        /// <summary>
        /// For A, B, C the result is A, the item separator, B, then the last separator, then C; for
        /// two artists only the last separator is used.
        /// </summary>
        private void GenerateMixName()
        {
            int artistCount = Artists.Count;

            switch (artistCount)
            {
                case 0:
                    MixName = null;
                    break;
                case 1:
                    MixName = Artists[0].Name;
                    break;
                default:
                    var names = string.Join(Translation.C_ArtistMixArtistSeparator, Artists.Take(Artists.Count - 1).Select(a => a.Name));
                    MixName = string.Join(Translation.C_ArtistMixArtistLastSeparator, names, Artists.Last().Name);
                    break;
            }
        }

        private void SelectArtistImages()
        {
            // OrderBy puts artists that have a 100 thumbnail first and keeps list order within
            // each group, so [A no thumb, B, C] becomes [B, C, A].
            var orderedArtists = Artists.OrderBy(x => x.Thumb100Uri == null).ToArray();

            // Because we are technically updating properties for each consecutive artist seed property,
            // all images will update at the same time instead of in order.
            ArtistSeed1 = orderedArtists.Length > 0 ? orderedArtists[0] : null;
            ArtistSeed2 = orderedArtists.Length > 1 ? orderedArtists[1] : null;
            ArtistSeed3 = orderedArtists.Length > 2 ? orderedArtists[2] : null;
        }

        private async Task AddRecentMix(Mix mix)
        {
            // The data-context write runs on the thread pool and is awaited, so Play continues
            // only after it ends.
            await Task.Run(() => _musicDataContext.AddArtistMix(mix));
        }

        private async Task GetFeaturedArtists()
        {
            // Set first so the UI can show progress for this peek.
            IsPeeking = true;
            
            // generate a temporary mix.
            var mix = CreateMix();

            if(!mix.Seeds.AnySafe())
            {
                // if there are no seeds, bail out and make sure they are removed from the UI because the mix is empty.
                FeaturingArtists = null;
                IsPeeking = false;
                return;
            }

            // The mix must yield a RadioPlayable, or the cast throws.
            var provider = _playlistProviderFactory.BuildPlaylistProvider((RadioPlayable)mix.ToPlayable());

            Logger.Info(this, "Peeking at playlist for seeds: {0}", string.Join(",", mix.Seeds.Select(s => s.Id)));
            
            // Playlist request limited to PeekSize items.
            var playlist = await provider.PeekAsync(PeekSize);
            
            // since we spun off a task to do this, make sure the mix isn't stale in cased the seeds have changed
            // since then.
            if (mix.Seeds != CreateSeeds())
            {
                // On a stale response IsPeeking stays true, and neither the session nor the
                // featuring text is updated.
                Logger.Debug(this, "Discarding stale peek response for seeds: {0}", string.Join(",", mix.Seeds.Select(s => s.Id)));
                return;
            }

            IsPeeking = false;

            // We will track all sessions created to make sure we don't leak dynamic stations.
            var session = provider.SessionId;
            
            // A session id is recorded once, so the first seeds stored for it are kept.
            if(!string.IsNullOrEmpty(session) && !_createdSessions.ContainsKey(session))
            {
                _createdSessions.Add(session, mix.Seeds);
            }

            if (!playlist.AnySafe())
            {
                Logger.Warning(this, "Peeking at session returned no playlist");
                FeaturingArtists = null;
                return;
            }

            // Featured artists exclude ad items and tracks by any seed artist.
            var artistSeedIds = Artists.Select(x => x.Id).ToArray();

            var peekedArtists = playlist.Where(x =>
                !(x is VastAdPlaylistItem) &&
                !artistSeedIds.Contains(x.ArtistId)).ToArray();

            if (peekedArtists.Length > 0)
            {
                // Names appear in the order Randomise gives; an artist with several peeked tracks
                // appears once per track.
                FeaturingArtists = string.Join(", ", peekedArtists.Randomise().Select(x => x.ArtistName));
            }
            else
            {
                FeaturingArtists = null;
            }
        }

        /// <summary>
        /// Artwork comes from the first seed slot: null when it is empty, the placeholder when that
        /// artist lacks the matching thumbnail.
        /// </summary>
        private Mix CreateMix()
        {
            return new Mix()
            {
                Name = MixName,
                Seeds = this.CreateSeeds(),
                Thumb200Uri = ArtistSeed1 == null ? null : ArtistSeed1.Thumb200Uri ?? _dummyArtworkUri,
                Thumb320Uri = ArtistSeed1 == null ? null : ArtistSeed1.Thumb320Uri ?? _dummyArtworkUri,
            };
        }

        /// <summary>
        /// One placeholder URI is shared for all missing artwork.
        /// </summary>
        private static Uri _dummyArtworkUri = new Uri("file://Dummy.jpg", UriKind.Absolute);

        private SeedCollection CreateSeeds()
        {
            // One seed per artist, in list order.
            return new SeedCollection(Artists.Select(x => Seed.FromArtistId(x.Id)).ToArray());
        }

        private Task DeleteUnusedSessions(Mix mix)
        {
            // Every recorded session whose seeds differ from the played mix has its dynamic
            // station removed; entries stay in the dictionary, and the work finishes synchronously
            // before a completed task is returned.
            foreach (var session in _createdSessions)
            {
                if (session.Value != mix.Seeds)
                {
                    this._musicDataContext.RemoveDynamicStation(session.Key);
                }
            }

            return Task.FromResult(0);
        }
    }
}
