/*
 * Keeps the user's list of up to ten seed artists for an artist mix and turns it into a playable
 * Mix. Adding or removing an artist changes the Artists collection, and its change handler
 * rebuilds the mix name, re-chooses up to three display artists and raises property notifications.
 * Background tasks fetch each artist's full artwork and peek at a playlist built from the current
 * seeds to list other artists featured in it. Each peek session id is remembered with its seeds,
 * so that after Play stores and starts the mix, sessions for other seed sets can be removed.
 * ArtistSeed1–3 store only artist ids and are looked up in Artists on every read, so replacing an
 * artist with its fully loaded copy keeps the same seed.
 */
using GarvaTo.Commands;
using GarvaTo.Converters;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.RadioData;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Navigation;
using GarvaTo.Strings;
using Nokia.Music.Types;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Playlists;
using GarvaTo.Features.Playlists.Types;
using Nokia.Music;
using RadioPlayable = GarvaTo.Features.Playables.RadioPlayable;

namespace GarvaTo.ViewModels.Mixes
{
    public sealed class ArtistSeedsViewModel : BaseViewModel, IArtistSeedsModel
    {
        /// <summary>
        /// Caps both Add and CanAddArtist, so the collection never grows past ten through Add.
        /// </summary>
        internal const int MaximumNumberOfSeeds = 10;
        /// <summary>
        /// Number of playlist items requested when peeking at the seeded session to find featured
        /// artists.
        /// </summary>
        internal const int PeekSize = 10;

        #region Private Members

        private readonly IInitiatePlayback _initiatePlayback;
        private readonly IPlaylistProviderFactory _playlistProviderFactory;
        private readonly IMusicDataContext _musicDataContext;
        private readonly GarvaTo.Features.ClientSpecific.IImageResolutionModel _imageResolutionModel;
        private IArtistMixImageManager _artistMixImageManager;
        private GarvaTo.Features.Utilities.Collections.OptimisedObservableCollection<Artist> _artists = new GarvaTo.Features.Utilities.Collections.OptimisedObservableCollection<Artist>();
        private IMusicCommand _playMixCommand;
        /// <summary>
        /// Maps each peek session id to the seed collection it was requested with; entries are
        /// dropped only by Clear or by removing the last artist.
        /// </summary>
        private Dictionary<string, SeedCollection> _createdSessions;
        private string _mixName;
        private string _featuringArtists;
        private string _artistSeed1Id;
        private string _artistSeed2Id;
        private string _artistSeed3Id;
        private bool _isPeeking;
        private int _displayImageCount;
        /// <summary>
        /// Placeholder artwork used when an artist has no thumbnail, so mix and artist images are
        /// not left null.
        /// </summary>
        private static Uri _dummyArtworkUri = new System.Uri("file://dummy.jpg/", UriKind.Absolute);

        #endregion

        #region Public Properties

        public GarvaTo.Features.Utilities.Collections.OptimisedObservableCollection<Artist> Artists
        {
            get { return _artists; }
        }

        public string MixName
        {
            get { return _mixName; }
            set { this.SetProperty(ref _mixName, value, "MixName"); }
        }

        public bool IsPeeking
        {
            get { return _isPeeking; }
            set { this.SetProperty(ref _isPeeking, value, "IsPeeking"); }
        }

        public string FeaturingArtists
        {
            get { return _featuringArtists; }
            private set { this.SetProperty(ref _featuringArtists, value, "FeaturingArtists"); }
        }

        public int DisplayImageCount
        {
            get { return _displayImageCount; }
            private set { this.SetProperty(ref _displayImageCount, value, "DisplayImageCount"); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiate with a reference to required services.
        /// </summary>
        public ArtistSeedsViewModel(IInitiatePlayback initiatePlayback, IPlaylistProviderFactory playlistProviderFactory, IMusicDataContext musicDataContext, GarvaTo.Features.ClientSpecific.IImageResolutionModel imageResolutionModel, GarvaTo.Features.IDispatcher dispatcher, IArtistMixImageManager artistMixImageManager = null)
        {
            _initiatePlayback = initiatePlayback;
            _playlistProviderFactory = playlistProviderFactory;
            _musicDataContext = musicDataContext;
            _imageResolutionModel = imageResolutionModel;
            _artistMixImageManager = artistMixImageManager;
            _createdSessions = new Dictionary<string, SeedCollection>();

            _artists.SetDispatcher(dispatcher);
            _artists.CollectionChanged += OnArtistsCollectionChanged;
        }
        #endregion

        #region Commands

        public IMusicCommand PlayMixCommand
        {
            get
            {
                // Built on first read and reused after that, so every binding gets the same
                // command instance.
                _playMixCommand = _playMixCommand ?? new Command(DoPlayMixCommand, null);
                return _playMixCommand;
            }
        }

        private void DoPlayMixCommand()
        {
            // Runs the async Play through the dispatcher wrapper instead of awaiting it in this
            // void handler.
            Dispatcher.Wrap(Play);
        }

        #endregion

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
                if (Artists.Count <= 0)
                {
                    return null;
                }

                // Resolves the stored id against the live collection, so after an artist is
                // replaced by its full copy the new object is returned; an id no longer in Artists
                // gives null.
                return Artists.FirstOrDefault(x => x.Id == _artistSeed1Id);
            }
            // Stores only the id and raises ArtistSeed1 when the id changes; passing null clears
            // the seed.
            private set { SetProperty(ref _artistSeed1Id, (value != null) ? value.Id : null, "ArtistSeed1"); }
        }

        public Artist ArtistSeed2
        {
            get
            {
                if (Artists.Count <= 0)
                {
                    return null;
                }

                return Artists.FirstOrDefault(x => x.Id == _artistSeed2Id);
            }
            private set { SetProperty(ref _artistSeed2Id, (value != null) ? value.Id : null, "ArtistSeed2"); }
        }

        public Artist ArtistSeed3
        {
            get
            {
                if (Artists.Count <= 0)
                {
                    return null;
                }

                return Artists.FirstOrDefault(x => x.Id == _artistSeed3Id);
            }
            private set { SetProperty(ref _artistSeed3Id, (value != null) ? value.Id : null, "ArtistSeed3"); }
        }

        public void Add(Artist artist)
        {
            // Skips an artist the collection already contains, by Artist's own equality, and
            // silently ignores additions beyond the maximum.
            if (!Artists.Contains(artist) && Artists.Count < MaximumNumberOfSeeds)
            {
                // Changes the name on the caller's Artist object before it is added, so the mix
                // name is built from the title-cased form.
                artist.Name = (string)new TitlecaseConverter().Convert(artist.Name, typeof(string), null, null);

                Artists.Add(artist);
                // Artwork and featured artists are fetched in the background; both finish after
                // Add has returned and update the collection or properties later.
                Dispatcher.ToBackground(async () => await GetArtistArtwork(artist));
                Dispatcher.ToBackground(GetFeaturedArtists);
            }
        }

        private async Task GetArtistArtwork(Artist artist)
        {
            // The artist returned by the service replaces the lightweight one, so its thumbnails
            // reach the seed images and mix artwork.
            var fullArtist = await MusicClient.GetArtistAsync(artist.Id);
            if (fullArtist != null && fullArtist.Result != null)
            {
                // When the fetched artist has no 200 thumbnail, both the 200 and 320 thumbnails
                // are set to the placeholder.
                if (fullArtist.Result.Thumb200Uri == null)
                {
                    fullArtist.Result.Thumb200Uri = _dummyArtworkUri;
                    fullArtist.Result.Thumb320Uri = _dummyArtworkUri;
                }

                // Swaps in the fetched artist wherever the id matches, which raises a collection
                // change that is not an Add and so re-chooses the display images.
                Artists.Replace(fullArtist.Result, a => a.Id == fullArtist.Result.Id);
            }
        }

        /// <summary>
        /// Clears the artists from the mix.
        /// </summary>
        public void Clear()
        {
            Artists.Clear();
            FeaturingArtists = null;
            _createdSessions.Clear();
        }

        public bool Remove(Artist artist)
        {
            var changed = false;

            // Returns true only when the artist was present and removed; removal also starts a new
            // featured-artist peek for the remaining seeds.
            if (Artists.Contains(artist))
            {
                Artists.Remove(artist);
                Dispatcher.ToBackground(GetFeaturedArtists);
                changed = true;
            }

            // Checked even when nothing was removed, so an already empty list also resets the
            // featured artists and forgets peek sessions.
            if (Artists.Count == 0)
            {
                FeaturingArtists = null;
                _createdSessions.Clear();
            }

            return changed;
        }

        /// <summary>
        /// Builds the mix from the current artists, records it as a recent mix with a merged image,
        /// starts playback, and then clears up peek sessions whose seeds differ from the played
        /// mix.
        /// </summary>
        public async Task Play()
        {
            // Initiate playback
            var mix = CreateMix();

            // Runs before playback while ArtistSeed1–3 still refer to the artists chosen for
            // display, since the merged image is built from them.
            AddRecentMix(mix);
            await _initiatePlayback.PlayMix(mix, null);

            Dispatcher.ToBackground(() => DeleteUnusedSessions(mix));

            // Reset image count only after we have navigated, otherwise layout will exception.
            DisplayImageCount = 0;
        }

        /// <summary>
        /// Raised on the collection's dispatcher for every change; the mix name is always rebuilt
        /// first so that the MixName notification below reports the new value.
        /// </summary>
        private void OnArtistsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            GenerateMixName();

            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove)
            {
                RaisePropertyChanged(() => MixName);
                RaisePropertyChanged(() => CanAddArtist);
                RaisePropertyChanged(() => HasArtists);
            }

            // Display images are not re-chosen on Add, so a new artist is considered only on a
            // later change such as its artwork replacement, a removal or a reset.
            if (e.Action != NotifyCollectionChangedAction.Add)
            {
                SelectArtistImages();
            }

            // A reset (for example from Clear) also raises each seed property, because the seed
            // ids may not have changed while the artists they point to are gone.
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
        /// Joins all but the last name with the artist separator and adds the last name with the
        /// last separator: for A, B and C this gives A, sep, B, lastSep, C; for two artists only
        /// the last separator is used.
        /// </summary>
        private void GenerateMixName()
        {
            var numberOfArtists = Artists.Count;

            switch (numberOfArtists)
            {
                case 0:
                    {
                        MixName = null;
                        break;
                    }
                case 1:
                    {
                        MixName = Artists[0].Name;
                        break;
                    }
                default:
                    {
                        var artistString = string.Join(Translation.C_ArtistMixArtistSeparator,
                                                       Artists.Take(Artists.Count - 1).Select(a => a.Name));
                        MixName = string.Join(Translation.C_ArtistMixArtistLastSeparator, artistString, Artists.Last().Name);
                        break;
                    }
            }
        }

        private void SelectArtistImages()
        {
            // Sorting on "has no Thumb100Uri" puts artists with a thumbnail first and keeps list
            // order among equals: for A(no thumb), B, C the seeds become B, C, A.
            var displaySelection = Artists.OrderBy(x => x.Thumb100Uri == null).ToArray();
            ArtistSeed1 = displaySelection.Length > 0 ? displaySelection[0] : null;
            ArtistSeed2 = displaySelection.Length > 1 ? displaySelection[1] : null;
            ArtistSeed3 = displaySelection.Length > 2 ? displaySelection[2] : null;

            // Counts the leading seeds that have a thumbnail, stopping at the first one without;
            // in the B, C, A example DisplayImageCount is 2, and with no artists or no thumbnails
            // it is 0.
            if (displaySelection.Length > 0 && ArtistSeed1.Thumb100Uri != null)
            {
                if (displaySelection.Length > 1 && ArtistSeed2.Thumb100Uri != null)
                {
                    if (displaySelection.Length > 2 && ArtistSeed3.Thumb100Uri != null)
                    {
                        DisplayImageCount = 3;
                    }
                    else
                    {
                        DisplayImageCount = 2;
                    }
                }
                else
                {
                    DisplayImageCount = 1;
                }
            }
            else
            {
                DisplayImageCount = 0;
            }
        }

        private void AddRecentMix(Mix mix)
        {
            _musicDataContext.AddArtistMix(mix);
            // The merged image is built from the three display seeds, any of which may be null
            // when fewer artists are chosen.
            _artistMixImageManager.GenerateMergedImageAndSave(mix, new[] { ArtistSeed1, ArtistSeed2, ArtistSeed3 });
        }

        private async Task GetFeaturedArtists()
        {
            // Set before the peek request and cleared on completion or when there are no seeds; a
            // response found to be stale returns before it is cleared.
            IsPeeking = true;

            var mix = CreateMix();

            // With no artists there is nothing to peek at, so the featured list is cleared
            // straight away.
            if (!mix.Seeds.AnySafe())
            {
                FeaturingArtists = null;
                IsPeeking = false;
                return;
            }

            var playlistProvider = _playlistProviderFactory.Build((RadioPlayable)mix.ToPlayable());
            Logger.Info(this, "Peeking at playlist for seeds: {0}", string.Join(",", mix.Seeds.Select(s => s.Id)));
            // Several peeks can overlap because each Add and Remove starts one; after the await
            // the seeds used are compared with seeds rebuilt from the current artists using
            // SeedCollection's inequality.
            var playlist = await playlistProvider.PeekAsync(PeekSize);

            // Discard response if no longer needed
            if (mix.Seeds != CreateSeeds())
            {
                Logger.Debug(this, "Discarding stale peek response for seeds: {0}", string.Join(",", mix.Seeds.Select(s => s.Id)));
                return;
            }

            IsPeeking = false;

            // Keep track of requested session; its seeds may be needed if it is playing.
            var sessionId = playlistProvider.SessionId;
            // Only the first seed set seen for a session id is kept; empty ids are ignored.
            if (!string.IsNullOrEmpty(sessionId) && !_createdSessions.ContainsKey(sessionId))
            {
                _createdSessions.Add(sessionId, mix.Seeds);
            }

            if (!playlist.AnySafe())
            {
                Logger.Warning(this, "Peeking at session returned no playlist");
                FeaturingArtists = null;
                return;
            }

            var artistSeedIds = Artists.Select(x => x.Id).ToArray();
            // Advert items and tracks by the chosen seed artists are left out, so only other
            // artists are listed.
            var otherArtists = playlist.Where(x => !(x is VastAdPlaylistItem) && !artistSeedIds.Contains(x.ArtistId)).ToArray();

            if (otherArtists.Length > 0)
            {
                // Names are shuffled and joined with commas, so the featured list order changes
                // between peeks.
                FeaturingArtists = string.Join(", ", otherArtists.Randomise().Select(x => x.ArtistName));
            }
            else
            {
                FeaturingArtists = null;
            }
        }

        /// <summary>
        /// Create a mix from user-chosen artists.
        /// </summary>
        private Mix CreateMix()
        {
            // Mix artwork comes from the first display seed's thumbnails, with the placeholder for
            // any missing size, and is null when there is no first seed.
            return new Mix
            {
                Name = MixName,
                Seeds = CreateSeeds(),
                Thumb200Uri = ArtistSeed1 != null ? ArtistSeed1.ThumbnailSet.Thumb200Uri ?? _dummyArtworkUri : null,
                Thumb320Uri = ArtistSeed1 != null ? ArtistSeed1.ThumbnailSet.Thumb320Uri ?? _dummyArtworkUri : null,
                Thumb640Uri = ArtistSeed1 != null ? ArtistSeed1.ThumbnailSet.Thumb640Uri ?? _dummyArtworkUri : null
            };
        }

        private SeedCollection CreateSeeds()
        {
            // Builds one artist seed per artist in list order; called both for new mixes and for
            // the stale-peek comparison.
            return new SeedCollection(Artists.Select(x => Seed.FromArtistId(x.Id)).ToArray());
        }

        /// <summary>
        /// Delete artist seeded peeking sessions which will not be needed.
        /// </summary>
        private Task DeleteUnusedSessions(Mix mix)
        {
            // Removes the dynamic station for every remembered session whose seeds differ from the
            // played mix; the dictionary entries themselves are left in place.
            foreach (var createdSession in _createdSessions)
            {
                if (createdSession.Value != mix.Seeds)
                {
                    _musicDataContext.RemoveDynamicStation(createdSession.Key);
                }
            }
            // All work is synchronous, so an already completed task is returned for the background
            // dispatcher.
            return Task.FromResult(0);
        }
    }
}
