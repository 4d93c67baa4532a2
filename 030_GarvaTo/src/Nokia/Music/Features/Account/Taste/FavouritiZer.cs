/*
 * Keeps the user's liked and disliked artists in two observable lists, matched by artist Id, and
 * reports each change to the analytics engine. The public like, dislike and set methods all go
 * through one private update. That update reads the old state, applies the new one to both lists
 * and builds a user event. Single-artist calls send that event at once, while the batch call
 * gathers the events and sends them together. InitialiseAsync first waits for a silent sign-in and
 * then fills the liked list from the server in pages of 50, capped at 350 artists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.Analytics;
using Nokia.Music.Private.Types.Relationships;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Taste;
using Nokia.Music.Features.Types.Dialog;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Account.Taste
{
    public class FavouritiZer : IFavouritiZer, IInitialisable
    {
        /// <summary>
        /// Upper bound on liked artists fetched at start-up; with pages of 50 the last page
        /// requested starts at 300, so at most seven pages are fetched.
        /// </summary>
        private const int MaxFavouritesToPull = 350;
        private const int PageRequestSize = 50;
        private readonly IDeviceNetworkInformation _deviceNetworkInformation;
        private readonly IMusicClient _client;
        private readonly IAccount _account;
        private readonly IAnalyticsEngine _analyticsEngine;
        private readonly IErrorDisplayer _errorDisplayer;
        private readonly ISetTasteProfile _tasteProfile;
        /// <summary>
        /// UpdateArtistLikeState takes an artist out of one list whenever it puts it in the other,
        /// and GetArtistLikeState checks the liked list first.
        /// </summary>
        private readonly OptimisedObservableCollection<Artist> _likedArtists = new OptimisedObservableCollection<Artist>();
        private readonly OptimisedObservableCollection<Artist> _dislikedArtists = new OptimisedObservableCollection<Artist>();

        public FavouritiZer(IMusicClient client, IDeviceDetails deviceNetworkInformation, IAccount account, IAnalyticsEngine analyticsEngine, IErrorDisplayer errorDisplayer, ISetTasteProfile tasteProfile)
        {
            _account = account;
            _client = client;
            _deviceNetworkInformation = deviceNetworkInformation;
            _analyticsEngine = analyticsEngine;
            _errorDisplayer = errorDisplayer;
            _tasteProfile = tasteProfile;
        }

        public MixGroup RecommendedMixGroup { get; set; }

        public OptimisedObservableCollection<Artist> LikedArtists
        {
            get { return _likedArtists; }
        }

        /// <summary>
        /// Toggling a like also marks the taste profile as created, which
        /// UpdatePrivateFavouriteListAsync requires before it will load likes; liking an already
        /// liked artist sets it back to Neutral.
        /// </summary>
        public ArtistLikeState ToggleArtistLike(Artist artist)
        {
            _tasteProfile.ProfileCreated();

            return UpdateArtistLikeState(artist, ArtistLikeState.Like, true);
        }


        public ArtistLikeState ToggleArtistDislike(Artist artist)
        {
            return UpdateArtistLikeState(artist, ArtistLikeState.Dislike, true);
        }

        /// <summary>
        /// Applies one state to every artist without toggling and sends all resulting events in a
        /// single Process call, or sends nothing if no artist produced an event.
        /// </summary>
        public void SetArtistLikeState(IList<Artist> artists, ArtistLikeState artistLikeState)
        {
            Logger.Debug(this, "SetArtistLikeState: Batch updating {0} artists like state", artists.Count);

            List<UserEvent> userEvents = new List<UserEvent>();

            foreach (var artist in artists)
            {
                UserEvent userEvent = null;
                UpdateArtistLikeState(artist, artistLikeState, out userEvent, false);
                if (userEvent != null)
                {
                    userEvents.Add(userEvent);
                }
            }

            if (userEvents.Count > 0)
            {
                _analyticsEngine.Process(userEvents);
            }
        }

        public void SetArtistLikeState(Artist artist, ArtistLikeState artistLikeState)
        {
            UpdateArtistLikeState(artist, artistLikeState, false);
        }

        /// <summary>
        /// Used by the single-artist calls: sends the built event, if any, straight to the
        /// analytics engine and returns the state actually applied.
        /// </summary>
        private ArtistLikeState UpdateArtistLikeState(Artist artist, ArtistLikeState artistLikeState, bool toggle = false)
        {
            UserEvent userEvent = null;

            artistLikeState = UpdateArtistLikeState(artist, artistLikeState, out userEvent, toggle);
            if (userEvent != null)
            {
                _analyticsEngine.Process(userEvent);
            }

            return artistLikeState;
        }

        /// <summary>
        /// The old state is read from the lists by Id, with Like taking precedence over Dislike.
        /// With toggle set, asking for the state the artist already has turns it into Neutral; for
        /// example, toggling Like on a liked artist removes it from the liked list and yields an
        /// unlike event. Both list updates run on every call, so a move from Like to Dislike takes
        /// the artist out of one list and adds it to the other.
        /// </summary>
        private ArtistLikeState UpdateArtistLikeState(Artist artist, ArtistLikeState artistLikeState, out UserEvent userEvent, bool toggle = false)
        {
            var likedArtist = _likedArtists.FirstOrDefault(x => x.Id == artist.Id);
            var dislikedArtist = _dislikedArtists.FirstOrDefault(x => x.Id == artist.Id);

            ArtistLikeState oldArtistLikeState = (likedArtist != null) ? ArtistLikeState.Like : (dislikedArtist != null) ? ArtistLikeState.Dislike : ArtistLikeState.Neutral;

            if (toggle && (oldArtistLikeState == artistLikeState))
            {
                artistLikeState = ArtistLikeState.Neutral;
            }

            //Update Like list
            if (artistLikeState == ArtistLikeState.Like)
            {
                if (likedArtist == null)
                {
                    _likedArtists.Add(artist);
                }
            }
            else if (likedArtist != null)
            {
                _likedArtists.Remove(artist);
            }

            //Update Dislike list
            if (artistLikeState == ArtistLikeState.Dislike)
            {
                if (dislikedArtist == null)
                {
                    _dislikedArtists.Add(artist);
                }
            }
            else if (dislikedArtist != null)
            {
                _dislikedArtists.Remove(artist);
            }
            userEvent = BuildUserEvent(artist, oldArtistLikeState, artistLikeState);

            return artistLikeState;
        }

        /// <summary>
        /// For Like and Dislike the action follows the new state alone, so setting Like on an
        /// already liked artist still reports a like. Neutral reports an unlike or undislike based
        /// on the old state, and Neutral to Neutral returns null.
        /// </summary>
        private UserEvent BuildUserEvent(Artist artist, ArtistLikeState oldArtistLikeState, ArtistLikeState artistLikeState)
        {
            var userEventAction = UserEventAction.None;
            switch (artistLikeState)
            {
                case ArtistLikeState.Like:
                    userEventAction = UserEventAction.WebLike;
                    break;
                case ArtistLikeState.Dislike:
                    userEventAction = UserEventAction.WebDislike;
                    break;
                case ArtistLikeState.Neutral:
                    if (oldArtistLikeState == ArtistLikeState.Like)
                    {
                        userEventAction = UserEventAction.WebUnlike;
                    }
                    else if (oldArtistLikeState == ArtistLikeState.Dislike)
                    {
                        userEventAction = UserEventAction.WebUndislike;
                    }
                    break;
            }
            if (userEventAction != UserEventAction.None)
            {
                var userEvent = new UserEvent
                {
                    Action = userEventAction,
                    Target = UserEventTarget.Artist,
                    Entity = new UserEventEntity() { Id = artist.Id, Name = artist.Name }
                };
                return userEvent;
            }
            return null;
        }


        /// <summary>
        /// Matches by Id rather than by reference, so a different Artist instance with the same Id
        /// gets the stored state.
        /// </summary>
        public ArtistLikeState GetArtistLikeState(Artist artist)
        {
            if (_likedArtists.Any(x => x.Id == artist.Id)) return ArtistLikeState.Like;
            if (_dislikedArtists.Any(x => x.Id == artist.Id)) return ArtistLikeState.Dislike;
            return ArtistLikeState.Neutral;
        }

        public bool IsInitialised { get; private set; }

        /// <summary>
        /// The list load starts only after the silent sign-in completes. IsInitialised takes the
        /// load's result, so false is also returned when the load is skipped.
        /// </summary>
        public async Task<bool> InitialiseAsync()
        {
            try
            {
                await _account.ToStateAsync(AccountStateRequirement.SilentSignIn);
                IsInitialised = await UpdatePrivateFavouriteListAsync(_client);
            }
            catch (Exception ex)
            {
                IsInitialised = string.IsNullOrEmpty(ex.Message);
            }

            return IsInitialised;
        }

        private async Task<ListResponse<Relationship>> GetPageAsync(IMusicClient musicClient, int startIndex)
        {
            var relationshipTypes = new List<RelationshipTypes> { RelationshipTypes.UserLikesArtist };

            return await musicClient.GetUserRelationshipsAsync(relationshipTypes, PageRequestSize, startIndex);
        }
        /// <summary>
        /// Returns false without contacting the server when the network is down, the liked list
        /// already has entries, or no taste profile exists. Once likes are loaded, later calls
        /// therefore do nothing.
        /// </summary>
        private async Task<bool> UpdatePrivateFavouriteListAsync(IMusicClient client)
        {
            if (!_deviceNetworkInformation.IsNetworkAvailable || _likedArtists.AnySafe() || !_tasteProfile.HasProfile)
            {
                return false;
            }

            var response = await GetPageAsync(client, 0);

            if (response.Succeeded && response.Result != null)
            {
                // The first page replaces the list; relationship entities that are not Artist are
                // dropped by OfType.
                _likedArtists.ReplaceWith((from x in response.Result select x.Entity).OfType<Artist>());
            }
            else
            {
                // A failed first page shows an error tagged FZR1 and stops before any further page
                // is requested.
                _errorDisplayer.ShowGarvaToError(response.AsGarvaToError(), "FZR1");
                return false;
            }

            // Without a total count the first page stays loaded, but the result is false and no
            // more pages are fetched.
            if (!response.TotalResults.HasValue)
            {
                return false;
            }

            var resultCount = response.TotalResults.Value;

            var factories = new List<Task<ListResponse<Relationship>>>();

            // Example: 120 total results request pages at 50 and 100; 1000 results stop after 300,
            // because 350 + 50 exceeds MaxFavouritesToPull. The pages are requested together and
            // awaited as one.
            for (int i = PageRequestSize; i < resultCount; i += PageRequestSize)
            {
                if (i + PageRequestSize > MaxFavouritesToPull) break;

                var task = this.GetPageAsync(client, i);
                factories.Add(task);
            }

            var responses = await Task.WhenAll(factories);

            // Task.WhenAll keeps the task order, so later pages are appended in page order after
            // the first page.
            var artists = (from x in responses.SelectMany(x => x) select x.Entity).OfType<Artist>().ToArray();

            _likedArtists.AddRange(artists);

            return true;
        }

        /// <summary>
        /// Empties only the liked list, which lets UpdatePrivateFavouriteListAsync load again on
        /// the next initialisation.
        /// </summary>
        public void Clear()
        {
            _likedArtists.Clear();
        }
    }
}
