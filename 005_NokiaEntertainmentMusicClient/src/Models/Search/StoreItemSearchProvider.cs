/*
 * Runs a store search over four categories at once and publishes the hits as an ordered list of
 * groups for binding. Search holds a one-slot semaphore, clears the previous state, starts four
 * retrieval tasks that each fill their own group field and add to TotalResults, then UpdateGroups
 * copies the non-null groups into GroupedResults and activates the first. Property setters go
 * through SetProperty from the base class, which raises change notifications. Selection changes on
 * station items are passed on through SelectionChanged.
 */
#region Using Directives

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.UserControls;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Music;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;

#endregion

namespace Nokia.Entertainment.Music.Client.Models.Search
{
	internal sealed class StoreItemSearchProvider : NotifyPropertyChangedBase, IStoreItemSearchProvider
	{
		/// <summary>
		/// Initial count of one lets only one Search run at a time, so a second call waits until
		/// the first has cleared and rebuilt the groups instead of mixing groups from two terms.
		/// </summary>
		private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

		private IStoreItemGroupModel _activeGroup;
		private StoreItemGroupModel<SelectableArtist> _artistGroup;
		private StoreItemGroupModel<SelectableProduct> _collectionGroup;
		private StoreItemGroupModel<ObservableRadioStation> _mixGroup;
		private StoreItemGroupModel<SelectableProduct> _trackGroup;
		private bool _groupsAvailable;
		private string _searchTerm;
		private int _totalResults;

		public StoreItemSearchProvider(IDispatcher dispatcher) : base(dispatcher)
		{
			GroupedResults = new OptimisedObservableCollection<IStoreItemGroupModel>();
		}

		[Inject]
		public IMusicClient MusicClient { private get; set; }

		public OptimisedObservableCollection<IStoreItemGroupModel> GroupedResults { get; private set; }

		public IStoreItemGroupModel ActiveGroup
		{
			get { return _activeGroup; }
			// Clears the old group's Active flag before flagging the new one, so at most one group
			// set through this property is Active; assigning null only deactivates.
			set
			{
				if(_activeGroup != null)
					_activeGroup.Active = false;
				
				if(value != null)
					value.Active = true;

				SetProperty(ref _activeGroup, value);
			}
		}

		public string SearchTerm
		{
			get { return _searchTerm; }
			private set { SetProperty(ref _searchTerm, value); }
		}

		public bool GroupsAvailable
		{
			get { return _groupsAvailable; }
			private set { SetProperty(ref _groupsAvailable, value); }
		}

		public int TotalResults
		{
			get { return _totalResults; }
			private set { SetProperty(ref _totalResults, value); }
		}

		public async Task<IList<IStoreItemGroupModel>> Search(string searchTerm)
		{
			try
			{
				await _semaphore.WaitAsync();

				// Clean search
				Clear();

				SearchTerm = searchTerm;

				// A null or empty term starts no requests, so every group field stays null and the
				// cleared, empty collection is returned with ActiveGroup null and GroupsAvailable
				// false.
				if(!string.IsNullOrEmpty(searchTerm))
				{
					List<Task> tasks = new List<Task>
					{
						RetrieveStations(),
						RetrieveArtists(),
						RetrieveAlbums(),
						RetrieveTracks()
					};

					// If any retrieval throws, WhenAll rethrows, UpdateGroups is skipped and the
					// finally block still releases the semaphore.
					await Task.WhenAll(tasks);
				}

				UpdateGroups();
			}
			finally
			{
				_semaphore.Release();
			}

			// This is the same live collection the provider keeps, so a later Search or Clear
			// changes what the caller holds.
			return GroupedResults;
		}
		
		/// <summary>
		/// Resets the group fields too, so UpdateGroups never republishes groups left over from an
		/// earlier term.
		/// </summary>
		public void Clear()
		{
			SearchTerm = null;
			GroupedResults.Clear();
			GroupsAvailable = false;
			ActiveGroup = null;
			TotalResults = 0;
			_mixGroup = null;
			_artistGroup = null;
			_trackGroup = null;
			_collectionGroup = null;
		}

		private void UpdateGroups()
		{
			// The order of these checks fixes the display order: stations, artists, albums,
			// tracks.
			if(_mixGroup != null)
				GroupedResults.Add(_mixGroup);

			if(_artistGroup != null)
				GroupedResults.Add(_artistGroup);
			
			if(_collectionGroup != null)
				GroupedResults.Add(_collectionGroup);
			
			if(_trackGroup != null)
				GroupedResults.Add(_trackGroup);
			
			// For example, if only artists and tracks matched, GroupedResults is [artists,
			// tracks], the artist group becomes active and GroupsAvailable is true; with one group
			// it stays false.
			ActiveGroup = GroupedResults.FirstOrDefault();

			GroupsAvailable = GroupedResults.Count > 1; // if only one type is returned the search display segment is redundant
		}

		private async Task RetrieveStations()
		{
			// Reads SearchTerm, which Search sets before starting this task.
			ListResponse<MusicItem> mixResponse = await MusicClient.SearchAsync(SearchTerm, Category.Mix, null, null, null, 0, 100);

			// A failed call or null result leaves _mixGroup null and adds nothing to TotalResults,
			// so the category is simply left out.
			if(mixResponse.Succeeded && mixResponse.Result != null)
			{
				List<ObservableRadioStation> stations = new List<ObservableRadioStation>();

				// OfType drops items that are not Mix, so TotalResults counts only the stations
				// actually built.
				foreach(Mix mix in mixResponse.Result.OfType<Mix>())
				{
					ObservableRadioStation radioStation = new ObservableRadioStation(Dispatch, mix.ToRadioStation(RadioStationKind.Free));
					// Only station items are subscribed, so SelectionChanged fires for stations
					// alone.
					radioStation.SelectedChanged += OnObservableStationSelectedChanged;
					stations.Add(radioStation);
				}

				TotalResults += stations.Count;

				// An empty result still adds zero to TotalResults but creates no group, keeping
				// empty groups out of GroupedResults.
				if(stations.Count > 0)
				{
					_mixGroup = new StoreItemGroupModel<ObservableRadioStation>(Dispatch, true)
					{
						Name = Translation.SearchRadioStationsGroupName
					};

					_mixGroup.SetPayload(stations);
				}
			}
		}

		private async Task RetrieveArtists()
		{
			ListResponse<MusicItem> artistResponse = await MusicClient.SearchAsync(SearchTerm, Category.Artist, null, null, null, 0, 100);

			if(artistResponse.Succeeded && artistResponse.Result != null)
			{
				Artist[] artists = artistResponse.Result.OfType<Artist>().ToArray();

				TotalResults += artists.Length;

				if(artists.Length > 0)
				{
					_artistGroup = new StoreItemGroupModel<SelectableArtist>(Dispatch, false)
					{
						Name = Translation.SearchArtistsGroupName
					};

					_artistGroup.SetPayload(artists.Select(x => new SelectableArtist(x)).ToArray());
				}
			}
		}

		private async Task RetrieveAlbums()
		{
			// The combined flag puts both Album and Single results into one collection group.
			ListResponse<MusicItem> albumResponse = await MusicClient.SearchAsync(SearchTerm, Category.Album | Category.Single, null, null, null, 0, 100);

			if(albumResponse.Succeeded && albumResponse.Result != null)
			{
				Product[] products = albumResponse.Result.OfType<Product>().ToArray();

				TotalResults += products.Length;

				if(products.Length > 0)
				{
					_collectionGroup = new StoreItemGroupModel<SelectableProduct>(Dispatch, false)
					{
						Name = Translation.SearchResultsStoreAlbumsHeading
					};

					_collectionGroup.SetPayload(products.Select(x => new SelectableProduct(x)).ToArray());
				}
			}
		}

		private async Task RetrieveTracks()
		{
			ListResponse<MusicItem> trackResponse = await MusicClient.SearchAsync(SearchTerm, Category.Track, null, null, null, 0, 100);

			if(trackResponse.Succeeded && trackResponse.Result != null)
			{
				// Filtering to Product keeps the track group and the count in step when other item
				// types come back.
				Product[] products = trackResponse.Result.OfType<Product>().ToArray();

				TotalResults += products.Length;

				if(products.Length > 0)
				{
					_trackGroup = new StoreItemGroupModel<SelectableProduct>(Dispatch, false)
					{
						Name = Translation.SearchResultsStoreSongsHeading
					};

					_trackGroup.SetPayload(products.Select(x => new SelectableProduct(x)).ToArray());
				}
			}
		}
		
		public event Action SelectionChanged;

		/// <summary>
		/// Unlike Search, this does not take the semaphore, and it leaves the grouped results and
		/// SearchTerm untouched. It returns null, not an empty list, when the term is empty, the
		/// call fails or no artists match.
		/// </summary>
		public async Task<IList<SelectableArtist>> SearchForArtist(string searchTerm, int maxNumber = 10)
		{
			if(!string.IsNullOrEmpty(searchTerm))
			{
				ListResponse<MusicItem> artistResponse = await MusicClient.SearchAsync(searchTerm, Category.Artist, null, null, null, 0, maxNumber);

				if(artistResponse.Succeeded && artistResponse.Result != null)
				{
					Artist[] artists = artistResponse.Result.OfType<Artist>().ToArray();

					if(artists.Length > 0)
						return artists.Select(x => new SelectableArtist(x)).ToList();
				}
			}

			return null;
		}

		/// <summary>
		/// The null check skips raising the event when nothing is subscribed.
		/// </summary>
		private void OnObservableStationSelectedChanged()
		{
			if(SelectionChanged != null)
				SelectionChanged();
		}
	}
}
