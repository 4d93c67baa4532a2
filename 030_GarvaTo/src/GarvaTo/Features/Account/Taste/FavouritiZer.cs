/*
 * Keeps the user's liked and disliked artists in memory, turns each change of like state into an
 * analytics event, and fills the liked list from the service or a local cache. Every change goes
 * through the private UpdateArtistLikeState overload with an out event, which keeps an artist in
 * at most one of the two lists. Single changes send their event at once, while batch changes
 * gather events into one call. Only the liked list is loaded from the service and written to or
 * read from the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Player;
using GarvaTo.Features.Taste;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Types;
using Nokia.Music;
using Nokia.Music.Private.Types.Relationships;

namespace GarvaTo.Features.Account.Taste
{
	public class FavouritiZer : CachingModelBase, IFavouritiZer
	{
		/// <summary>
		/// Upper bound on fetched relationships: with 50 per page, pages start at 0, 50 … 300, so
		/// at most seven pages and 350 artists are pulled, however many the service reports.
		/// </summary>
		private const int MaxFavouritesToPull = 350;
		private const int PageRequestSize = 50;
		private readonly IDeviceNetworkInformation _deviceNetworkInformation;
		private readonly IMusicClient _client;
		private readonly IAccount _account;
		private readonly IAnalyticsEngine _analyticsEngine;
		private readonly IMessageBoxDisplayer _messageBoxDisplayer;
		private readonly ISetTasteProfile _tasteProfile;
		private readonly IPlayerDetails _playerDetails;

		private readonly OptimisedObservableCollection<Artist> _likedArtists = new OptimisedObservableCollection<Artist>();
		private readonly OptimisedObservableCollection<Artist> _dislikedArtists = new OptimisedObservableCollection<Artist>();

		public FavouritiZer(IMusicClient client, IDeviceDetails deviceNetworkInformation, IAccount account,
			IAnalyticsEngine analyticsEngine, IMessageBoxDisplayer messageBoxDisplayer, ISetTasteProfile tasteProfile, IPlayerDetails playerDetails,
			ISerialiser serialiser, IDispatcher dispatcher)
			: base(serialiser, dispatcher)
		{
			_account = account;
			_client = client;
			_deviceNetworkInformation = deviceNetworkInformation;
			_analyticsEngine = analyticsEngine;
			_messageBoxDisplayer = messageBoxDisplayer;
			_tasteProfile = tasteProfile;
			_playerDetails = playerDetails;
		}

		public MixGroup RecommendedMixGroup { get; set; }

		public NavigationPage SourcePage { get; set; }

		public OptimisedObservableCollection<Artist> LikedArtists
		{
			get { return _likedArtists; }
		}

		/// <summary>
		/// Also records a taste profile as created or updated, which
		/// UpdatePrivateFavouriteListAsync needs before it will load from the service; disliking
		/// does not do this.
		/// </summary>
		public ArtistLikeState ToggleArtistLike(Artist artist)
		{
			_tasteProfile.ProfileCreated();
			return UpdateArtistLikeState(artist, ArtistLikeState.Like, toggle: true);
		}

		public ArtistLikeState ToggleArtistDislike(Artist artist)
		{
			return UpdateArtistLikeState(artist, ArtistLikeState.Dislike, toggle: true);
		}

		/// <summary>
		/// Applies one state to every given artist, returns to Neutral any liked artist missing
		/// from the list, and sends all resulting events in one Process call. Example: liked {A,
		/// B}, called with [B, C] and Like, gives Like events for B and C and an Unlike for A.
		/// </summary>
		public void SetArtistLikeState(IList<Artist> artists, ArtistLikeState artistLikeState)
		{
			Logger.Debug(this, "SetArtistLikeState: Batch updating {0} artists like state", artists.Count);
			var userEvents = new List<UserEvent>();

			foreach(Artist artist in artists)
			{
				AddEvent(artist, userEvents, artistLikeState);
			}

			SendUnlikesForDeselectedArtists(artists, userEvents);

			if(userEvents.Count > 0)
			{
				_analyticsEngine.Process(userEvents);
			}
		}

		/// <summary>
		/// Runs after the input artists are applied, so the difference holds only artists liked
		/// before but not passed in. The ToList calls are needed because AddEvent removes from
		/// LikedArtists inside the loop.
		/// </summary>
		private void SendUnlikesForDeselectedArtists(IList<Artist> artists, List<UserEvent> userEvents)
		{
			List<string> currentlyLikedArtists = LikedArtists.Select(x => x.Id).ToList();
			List<string> allLikedArtists = artists.Select(x => x.Id).ToList();
			List<string> artistsToUnlike = currentlyLikedArtists.Except(allLikedArtists).ToList();
			foreach(var unlikedArtist in artistsToUnlike)
			{
				Artist artist = LikedArtists.First(x => (x.Id == unlikedArtist));
				AddEvent(artist, userEvents, ArtistLikeState.Neutral);
			}
		}

		private void AddEvent(Artist artist, List<UserEvent> userEvents, ArtistLikeState artistLikeState)
		{
			UserEvent userEvent;
			UpdateArtistLikeState(artist, artistLikeState, out userEvent);

			if(userEvent != null)
			{
				userEvents.Add(userEvent);
			}
		}

		public void SetArtistLikeState(Artist artist, ArtistLikeState artistLikeState)
		{
			UpdateArtistLikeState(artist, artistLikeState);
		}

		/// <summary>
		/// Single-change path that sends its event, if any, straight to analytics and returns the
		/// state actually applied, which toggling may have turned into Neutral.
		/// </summary>
		private ArtistLikeState UpdateArtistLikeState(Artist artist, ArtistLikeState artistLikeState, bool toggle = false)
		{
			UserEvent userEvent;
			artistLikeState = UpdateArtistLikeState(artist, artistLikeState, out userEvent, toggle);

			if(userEvent != null)
			{
				_analyticsEngine.Process(userEvent);
			}

			return artistLikeState;
		}

		private ArtistLikeState UpdateArtistLikeState(Artist artist, ArtistLikeState artistLikeState, out UserEvent userEvent, bool toggle = false)
		{
			Artist existingLikedArtist = _likedArtists.FirstOrDefault(x => x.Id == artist.Id);
			Artist existingDislikedArtist = _dislikedArtists.FirstOrDefault(x => x.Id == artist.Id);

			ArtistLikeState oldArtistLikeState = existingLikedArtist != null ? ArtistLikeState.Like :
				existingDislikedArtist != null ? ArtistLikeState.Dislike : ArtistLikeState.Neutral;

			// If we are toggling and mark current artistLikeState is the same as oldLikeState make it neutral
			if(toggle && oldArtistLikeState == artistLikeState)
			{
				// Example: a liked artist passed to ToggleArtistLike ends Neutral, so it is
				// removed from the liked list and an Unlike event follows.
				artistLikeState = ArtistLikeState.Neutral;
			}

			// Each block adds the artist to the list for the new state and removes it from the
			// other, so moving from Dislike to Like updates both lists.
			if(artistLikeState == ArtistLikeState.Like)
			{
				if(existingLikedArtist == null)
				{
					_likedArtists.Add(artist);
				}
			}
			else
			{
				if(existingLikedArtist != null)
				{
					_likedArtists.Remove(artist);
				}
			}
			if(artistLikeState == ArtistLikeState.Dislike)
			{
				if(existingDislikedArtist == null)
				{
					_dislikedArtists.Add(artist);
				}
			}
			else
			{
				if(existingDislikedArtist != null)
				{
					_dislikedArtists.Remove(artist);
				}
			}

			userEvent = BuildUserEvent(artist, oldArtistLikeState, artistLikeState);

			return artistLikeState;
		}

		/// <summary>
		/// Neutral becomes Unlike or Undislike depending on the old state. Neutral to Neutral stays
		/// Unknown and yields null, so no event is sent. Setting Like on an already liked artist
		/// still yields a Like event.
		/// </summary>
		private UserEvent BuildUserEvent(Artist artist, ArtistLikeState oldArtistLikeState, ArtistLikeState artistLikeState)
		{
			UserEventAction action = UserEventAction.Unknown;

			switch(artistLikeState)
			{
				case ArtistLikeState.Like:
					action = UserEventAction.Like;
					break;
				case ArtistLikeState.Dislike:
					action = UserEventAction.Dislike;
					break;
				case ArtistLikeState.Neutral:
					if(oldArtistLikeState == ArtistLikeState.Like)
					{
						action = UserEventAction.Unlike;
					}
					else if(oldArtistLikeState == ArtistLikeState.Dislike)
					{
						action = UserEventAction.Undislike;
					}
					break;
			}

			if(action != UserEventAction.Unknown)
			{
				var userEvent = new UserEvent
				{
					Action = action,
					Target = UserEventTarget.NotSpecified,
					SourcePage = SourcePage.ToString(),
					Entity = new UserEventEntity
					{
						Id = artist.Id,
						Name = artist.Name
					},
					Priority = Nokia.Music.Private.Types.PrivatePartials.EventPriority.Normal
				};

				if(_playerDetails.IsStreaming)
				{
					userEvent.PlaySessionId = _playerDetails.PlaySessionId;
				}

				return userEvent;
			}

			return null;
		}

		public ArtistLikeState GetArtistLikeState(Artist artist)
		{
			if(_likedArtists.Any(x => x.Id == artist.Id))
			{
				return ArtistLikeState.Like;
			}
			else if(_dislikedArtists.Any(x => x.Id == artist.Id))
			{
				return ArtistLikeState.Dislike;
			}
			return ArtistLikeState.Neutral;
		}

		internal override string CacheFilename
		{
			get { return "favourites.dat"; }
		}

		/// <summary>
		/// Content is the JSON artist array written by UpdatePrivateFavouriteListAsync, and it
		/// replaces only the liked list.
		/// </summary>
		protected override bool LoadCachedContent(CacheObject cacheObject)
		{
			LikedArtists.ReplaceWith(Newtonsoft.Json.JsonConvert.DeserializeObject<Artist[]>(cacheObject.Content));
			return true;
		}

		/// <summary>
		/// Makes sure the anonymous account state is valid before any service call. Exceptions from
		/// the load are logged and reported as false.
		/// </summary>
		protected override async Task<bool> InitialiseFromService()
		{
			bool userStateIsValid = await _account.EnsureAnonStateAsync();

			if(userStateIsValid)
			{
				try
				{
					return await UpdatePrivateFavouriteListAsync(_client);
				}
				catch(Exception e)
				{
					Logger.Error(this, "Could not initialise favourites: {0}", e);
				}
			}

			return false;
		}

		/// <summary>
		/// Passing update makes the refresh run even when liked artists are already present;
		/// exceptions are not caught here.
		/// </summary>
		protected override Task<bool> BackgroundInitialiseFromService()
		{
			return UpdatePrivateFavouriteListAsync(_client, /*update*/ true);
		}

		private async Task<ListResponse<Relationship>> GetPageAsync(IMusicClient musicClient, int startIndex)
		{
			List<RelationshipTypes> relationshipTypes = new List<RelationshipTypes> { RelationshipTypes.Like };

			return await musicClient.GetUserRelationshipsAsync(relationshipTypes, PageRequestSize, startIndex);
		}

		/// <summary>
		/// Returns false without changing anything when offline, when this is not an update and
		/// liked artists already exist, or when no taste profile exists. The first page replaces
		/// the whole list, so an update drops entries the service no longer returns.
		/// </summary>
		private async Task<bool> UpdatePrivateFavouriteListAsync(IMusicClient client, bool update = false)
		{
			if(!_deviceNetworkInformation.IsNetworkAvailable)
			{
				return false;
			}

			if(!update && _likedArtists.AnySafe())
			{
				return false;
			}

			if(!_tasteProfile.HasProfile)
			{
				return false;
			}

			ListResponse<Relationship> initialResponse = await GetPageAsync(client, 0);

			if(initialResponse.Succeeded && initialResponse.Result != null)
			{
				_likedArtists.ReplaceWith(initialResponse.Result.Select(x => x.Entity).OfType<Artist>());
			}
			else
			{
				return false;
			}

			// check that there were results
			if(!initialResponse.TotalResults.HasValue)
			{
				// Without a reported total, the first page stays in the list, but no further pages
				// are fetched and nothing is cached.
				return false;
			}
			int totalResults = initialResponse.TotalResults.Value;

			var tasks = new List<Task<ListResponse<Relationship>>>();

			// Example: a total of 120 requests pages at 50 and 100. A total of 1000 stops after
			// the page at 300, because the next page would end past 350.
			for(var i = PageRequestSize; (i < totalResults && (i + PageRequestSize) <= MaxFavouritesToPull); i += PageRequestSize)
			{
				Task<ListResponse<Relationship>> task = GetPageAsync(client, i);
				tasks.Add(task);
			}

			// The pages are requested concurrently, and WhenAll keeps results in request order, so
			// artists are appended in page order. Relationships without an entity or with a
			// non-artist entity are dropped.
			ListResponse<Relationship>[] remainingTasks = await Task.WhenAll(tasks);
			Artist[] results = remainingTasks.SelectMany(x => x).Where(x => x.Entity != null).Select(x => x.Entity).OfType<Artist>().ToArray();

			_likedArtists.AddRange(results);

			// Background write the favourites to file
			Dispatch.ToBackground(WriteToCache(Newtonsoft.Json.JsonConvert.SerializeObject(_likedArtists.ToArray(), Newtonsoft.Json.Formatting.None, DefaultSerialiserSettings)));
			return true;
		}

		/// <summary>
		/// Marks the model uninitialised so it loads again, and overwrites the cache with null
		/// content in the background; disliked artists are left as they are.
		/// </summary>
		public void Clear()
		{
			LikedArtists.Clear();
			IsInitialised = false;
			Dispatch.ToBackground(WriteToCache(null));
		}
	}
}
