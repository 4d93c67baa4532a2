using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Taste;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Random;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.Home;
using GarvaTo.Strings;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;
using Nokia.Music;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features.Home
{
	/// <summary>
	/// Home tile list. Shows cached tiles first, then merges service refreshes into the same
	/// collection so tiles already on screen stay put while new ones are added and missing ones
	/// removed.
	/// </summary>
	public sealed class HomescreenModel : CachingModelBase, IHomescreenModel
    {
	    private readonly IMusicClient _musicClient;
	    private readonly IAccount _account;
	    private readonly IFavouritiZer _favourites;
	    private readonly IClientSettings _clientSettings;

	    /// <summary>
	    /// Serialises every change to Items. The count of 1 means only one list operation runs at a
	    /// time.
	    /// </summary>
	    private readonly SemaphoreSlim _listSemaphore = new SemaphoreSlim(1);

	    /// <summary>
	    /// Non-null while a cache load or refresh is still outstanding. The loading placeholder
	    /// checks it to tell whether a request is still pending.
	    /// </summary>
	    private CancellationTokenSource _cancellationTokenSource;
		private string _initialisedUserId;
	    private DateTime _lastUpdated;
	    private bool _forceLargeUpdate;
	    private bool _refreshInProgress;
	    /// <summary>
	    /// Tiles held back while the list is being built, keyed by the index where they will be
	    /// inserted. Duplicate indexes throw on Add.
	    /// </summary>
	    private Dictionary<int, HomeItem> _pendingAdditions = new Dictionary<int, HomeItem>();

		internal static TimeSpan BackgroundInitialisationDelay { get; set; }
		internal static TimeSpan RefreshWindow { get; set; }
		internal static TimeSpan UpdateItemDelay { get; set; }
		internal static TimeSpan LoadingPlaceholderDelay { get; set; }
		internal static TimeSpan PostTapUpdateDelay { get; set; }

		static HomescreenModel()
		{
			// Configure default timings
			BackgroundInitialisationDelay = TimeSpan.FromSeconds(3);
			// Any refresh within 30s of the last response timestamp is skipped.
			RefreshWindow = TimeSpan.FromSeconds(30); // Default to not refreshing if last attempt was within last 30 seconds
			UpdateItemDelay = TimeSpan.FromMilliseconds(100); // Default to 100ms delay in between items being inserted for animation effect
			LoadingPlaceholderDelay = TimeSpan.FromMilliseconds(500); // Default to wait 500ms before showing loading icon
			PostTapUpdateDelay = TimeSpan.FromSeconds(3); // Default to waiting 3s before updating home after a tap
		}

		public HomescreenModel(IMusicClient musicClient, ISerialiser serialiser, IAccount account, IFavouritiZer favourites, IDispatcher dispatcher, ITasteProfile tasteProfile, IClientSettings clientSettings) : base(serialiser, dispatcher)
		{
			_musicClient = musicClient;
			_account = account;
			_favourites = favourites;
			_clientSettings = clientSettings;

			_account.UserAccountUpdated += OnUserAccountUpdated;
			tasteProfile.TasteProfileCreated += OnTasteProfileCreated;
			tasteProfile.TasteProfileUpdated += OnTasteProfileUpdated;

			Items = new OptimisedObservableCollection<MixWrapper<HomeItem>>();
			Items.SetDispatcher(Dispatch);
		}

		internal override string CacheFilename
		{
			get { return "homescreen.dat"; }
		}

		protected override TimeSpan? CacheExpiryPeriod
		{
			get { return null; }
		}

		public OptimisedObservableCollection<MixWrapper<HomeItem>> Items { get; private set; }

		protected override Task<bool> InitialiseFromService()
		{
			return RefreshAsync();
		}

		protected override async Task<bool> BackgroundInitialiseFromService()
		{
			// Allow a short delay in the background refresh, to load cache and play track first
			await Task.Delay(BackgroundInitialisationDelay);

			return await RefreshAsync();
		}

		protected override bool LoadCachedContent(CacheObject cacheObject)
		{
			// The cache is parsed on the calling thread, but the list is filled in the background
			// so the caller is not blocked.
			var cachedResponse = HomeResponse.FromJToken(JToken.Parse(cacheObject.Content), null);
			Dispatch.ToBackground(() => LoadFromCache(cachedResponse));
			return true;
		}

		public async Task LoadFromCache(HomeResponse cachedResponse)
		{
			// A refresh that starts during the favourites await cancels this source, and that
			// makes the cached content back off.
			var cancellationSource = new CancellationTokenSource();
			_cancellationTokenSource = cancellationSource;

			// Ensure liked artists are initialised before presenting list
			await _favourites.InitialiseAsync();

			if(cancellationSource.IsCancellationRequested)
			{
				// Cancellation has requested (likely a subsequent refresh call), so just abort this task,
				// we don't want the cached home content to override it
				return;
			}

			// No cancellation requested, so this is the current task
			if(_cancellationTokenSource == cancellationSource)
			{
				_cancellationTokenSource = null;
			}

		    // Don't overwrite the first 'My Mix' item, we don't need to refresh it as taste profile handles all updates
			await UpdateItemList(cachedResponse);
		}

		/// <summary>
		/// Returns true only when content was applied or postponed tiles were scheduled. Skipped,
		/// cancelled and failed refreshes all return false.
		/// </summary>
		public async Task<bool> RefreshAsync()
		{
			// If we've unpinned a tile, treat a Refresh attempt as a request to show any tile that's waiting
			if (_pendingAdditions.AnySafe())
			{
				Dispatch.ToBackground(PerformPostponedUpdatesAsync);
				return true;
			}

			if (string.IsNullOrEmpty(_clientSettings.CountryCode) || _clientSettings.CountryCode.Equals("xx", StringComparison.OrdinalIgnoreCase))
			{
				Logger.Warning(this, "RefreshAsync: country code not set - not refreshing homescreen");
				return false;
			}

			// The refresh window is measured from the last response timestamp, so it applies even
			// after a failed call.
			if(ServerTime.UtcNow - _lastUpdated < RefreshWindow)
			{
				Logger.Debug(this, "RefreshAsync: last updated at {0:o}, no need to update now", _lastUpdated);
				return false;
			}

			if(_refreshInProgress)
			{
				Logger.Debug(this, "RefreshAsync: already in progress, ignoring...");
				return false;
			}

			// Set refresh in progress flag, to avoid spamming refresh requests that don't cancel in time
			_refreshInProgress = true;

			// Cancel any pending home request (could be a previous refresh request, or the cached home content)
			if(_cancellationTokenSource != null)
			{
				_cancellationTokenSource.Cancel();
			}

			// We don't want any new cache home content overriding the data from this request
			_cancellationTokenSource = new CancellationTokenSource();

			Dispatch.ToBackground(DisplayLoadingIndicatorAfterDelay);

			Logger.Debug(this, "RefreshAsync: updating homescreen...");

		    var token = _cancellationTokenSource.Token;
			// A null timestamp lets the service filter by its own default. DateTime.MinValue asks
			// for all content, unfiltered.
			var homescreenTask = _musicClient.GetHomescreenAsync(new HomeRequest { Timestamp = _forceLargeUpdate ? DateTime.MinValue : default(DateTime?) }, token);
			_forceLargeUpdate = false;

			// Liked artists must be loaded before UpdateItemList builds the My Mix tile from them.
			var favouritesTask = !_favourites.IsInitialised ? _favourites.InitialiseAsync() : Task.FromResult(true);

			await Task.WhenAll(new List<Task> { homescreenTask, favouritesTask });

			if(homescreenTask.IsCanceled)
			{
				Logger.Info(this, "Refresh cancelled");
			    _refreshInProgress = false;
				return false;
			}

			var response = homescreenTask.Result;
			// Cleared before the list update so the delayed loading placeholder sees that nothing
			// is outstanding.
			_cancellationTokenSource = null;

			// Ignore call result if it was cancelled - likely due to subsequent request replacing outstanding content
			if(response.Error is ApiCallCancelledException)
			{
                _refreshInProgress = false;
				return false;
			}
			
			RemoveLoadingIndicator();

			if(response.Succeeded)
			{
				await UpdateItemList(response.Result);
				Dispatch.ToBackground(WriteToCache(response.RawResponse));
				_refreshInProgress = false;
				return true;
			}

			// Service call failed, so still update the 'My Mix' item count
		    UpdateMyMixCount();

		    _refreshInProgress = false;
			return false;
		}

		public Task TouchItemAsync(HomeItem item)
		{
			return Task.FromResult(0);
		}

		private async Task PerformPostponedUpdatesAsync()
        {
            await PerformAtomicListOperation(async () =>
            {
                // Artificial delay, so network response doesn't trigger a rush of animations into the UI
                await Task.Delay(UpdateItemDelay);

                // The pending tiles are copied and cleared first, so any postpone that happens
                // during the inserts starts a fresh batch.
                var pending = _pendingAdditions.ToArray();
                _pendingAdditions.Clear();
                foreach (var item in pending)
                {
                    Dispatch.ToUi(() =>
                    {
                        Logger.Debug(this, "Inserting postponed item '{0}' at position {1}", item.Value.Name, item.Key);
                        // Tiles go in ascending key order (dictionary order, as added), which
                        // keeps the stored positions valid as each insert shifts later tiles.
                        Items.Insert(item.Key, new MixWrapper<HomeItem>(item.Value));
                    });

                    // Artificial delay, so network response doesn't trigger a rush of animations into the UI
                    await Task.Delay(UpdateItemDelay);
                }
            });
        }

		private async Task DisplayLoadingIndicatorAfterDelay()
		{
			await Task.Delay(LoadingPlaceholderDelay);

			// Not awaited. The sync overload blocks on the semaphore and then only queues the UI
			// work.
			PerformAtomicListOperation(() =>
			{
				Dispatch.ToUi(() =>
				{
					if(_cancellationTokenSource != null && Items.AnySafe())
					{
						// Refresh still outstanding, so update list
						if(!Items.AnySafe(i => i.Item is HomeItemLoadingPlaceholder))
						{
							// Only add the placeholder if it's not currently in the list
							Items.Insert(1, new MixWrapper<HomeItem>(new HomeItemLoadingPlaceholder()));
						}
					}
				});
			});
		}

		private void RemoveLoadingIndicator()
		{
			PerformAtomicListOperation(() =>
			{
				var loadingPlaceholder = Items.FirstOrDefault(i => i.Item is HomeItemLoadingPlaceholder);
				if(loadingPlaceholder != null)
				{
					Dispatch.ToUi(() => Items.Remove(loadingPlaceholder));
				}
			});
		}

		/// <summary>
		/// When the list already has tiles, only tiles newer than the last update are inserted, and
		/// tiles whose Id is missing from the response are removed. When the list is empty, it is
		/// replaced wholesale.
		/// </summary>
		private async Task UpdateItemList(HomeResponse response, bool postponeInserts = false)
		{
			await PerformAtomicListOperation(async () =>
			{
				var items = new List<MixWrapper<HomeItem>>(response.Items.Select(x => new MixWrapper<HomeItem>(x)));

				if(Items.Count > 0)
				{
					// Special case to avoid moving 'My Mix' tile - can always insert new content after first position
					var offset = items.Count > 0 && items.First().Item.ItemType == HomeItemType.MyMix ? 1 : 0;

					// Items already on a list, so insert dynamically underneath
					for(var i = offset; i < items.Count; i++)
					{
						// Skips any tile not newer than the last update by at least a second. For
						// example, if the last update was 10:00:00, a tile stamped 10:00:00.5 is
						// skipped, while one stamped 10:00:01.5 is inserted.
						if(_lastUpdated - items[i].Item.Timestamp > TimeSpan.FromSeconds(-1))
						{
							continue;
						}

						if(postponeInserts)
						{
							// We want to avoid inserting new tiles into the home screen while we're still
							// rendering it, so we save any newly inserted tiles and add them on the next Refresh call
							Logger.Debug(this, "Postponing insert of new item '{0}' at position {1}", items[i].Item.Name, i);
							// Throws if a tile is already pending at this index.
							_pendingAdditions.Add(i, items[i].Item);
						}
						else
						{
							// Not just creation time since app start, so treat as new insert
							var position = i; // Closure on loop iterator is bad form
							Dispatch.ToUi(() =>
							{
								Logger.Debug(this, "Inserting new item '{0}' at position {1}", items[position].Item.Name, position);
								Items.Insert(position, items[position]); // UI to update when actually inserted
							});

							// Artificial delay, so network response doesn't trigger a rush of animations into the UI
							await Task.Delay(UpdateItemDelay);
						}
					}

					// Remove any old items that are no longer in the response
					Dispatch.ToUi(() =>
					{
						var match = false;
						// Walks backwards so RemoveAt does not shift the tiles still to be
						// checked.
						for(var i = Items.Count - 1; i >= 0; i--)
						{
							if(Items[i].Item.ItemType == HomeItemType.MyMix)
							{
								continue; // Skip "MyMix" item, it is not in this response
							}

							match = false;
							foreach(var mix in items)
							{
								if(string.Equals(Items[i].Item.Id, mix.Item.Id, StringComparison.Ordinal))
								{
									match = true;
									break;
								}
							}

							if(!match)
							{
								Logger.Debug(this, "Home screen item '{0}' removed", Items[i].Item.Name);
								Items.RemoveAt(i);
							}
						}
					});
				}
				else
				{
					// First time UI has shown, so can insert directly into list
					Logger.Debug(this, "Replacing homescreen list with {0} items", items.Count);

					// Special case to inject My Mix tile with liked artists
					if(items.Count > 0 && items[0].Item.ItemType == HomeItemType.MyMix)
					{
						if(items[0].Item.LikedArtistCount > 0)
						{
							items[0] = new MixWrapper<HomeItem>(new HomeItemWithFavourites
							{
								Name = Translation.C_MyMixTileTitle,
								ItemType = HomeItemType.MyMix,
								LikedArtistCount = items[0].Item.LikedArtistCount,
								Artists = new RandomArtistImageCollection(
									Dispatch,
									new RandomFactory(),
									new RandomGenerator(),
									_favourites.LikedArtists)
							});
						}
						else
						{
							items[0] = new MixWrapper<HomeItem>(new HomeItem
							{
								Name = Translation.C_MyMixTileTitle,
								ItemType = HomeItemType.MyMix
							});
						}
					}

					// int.MaxValue is passed as the ReplaceWith limit.
					Items.ReplaceWith(items, int.MaxValue);
				}

				UpdateMyMixCount();
				// The response timestamp, not the local clock, drives both the new-tile check and
				// the refresh window.
				_lastUpdated = response.Timestamp;
			});
		}

		private void UpdateMyMixCount()
		{
			// Special case for updating the 'My Mix' item, as it is outside the standard home refresh procedure
			if(Items != null && Items.Count > 0 && _favourites.LikedArtists != null && _favourites.LikedArtists.Count > 0)
			{
				// Only the count is refreshed here. The artist images set on the tile are left
				// unchanged.
				var topItem = Items.FirstOrDefault(x => x.Item.ItemType == HomeItemType.MyMix);
				if(topItem != null && topItem.Item.LikedArtistCount != _favourites.LikedArtists.Count)
				{
					topItem.Item.LikedArtistCount = _favourites.LikedArtists.Count;
					Items.Replace(topItem, x => x.Item.ItemType == HomeItemType.MyMix);
				}
			}
		}

		private async void OnTasteProfileCreated(object sender, EventArgs e)
		{
			// Must be set before RefreshAsync, which reads it and then resets it.
			_forceLargeUpdate = true; // First call to home after creating taste profile should get new content unfiltered by timestamp
			await Clear();
		    await RefreshAsync();
		}

		private async void OnTasteProfileUpdated(object sender, EventArgs eventArgs)
		{
			await RefreshAsync(); // Auto-refresh new content into model
		}

		private async void OnUserAccountUpdated(IAccountInfo accountInfo)
		{
			// Only a change of user clears the list. A repeated update for the same user does
			// nothing.
			if(accountInfo.Id != _initialisedUserId)
			{
				_initialisedUserId = accountInfo.Id;

				// Clear home items so any UI bound to it is unset
				await Clear();

				// A null Id means signed out, so the list stays empty.
				if(accountInfo.Id != null)
				{
					// Auto-refresh new content into model, once user has signed in
					await RefreshAsync();
				}
			}
		}

		private async Task Clear()
		{
            // A null write clears the cache, so the previous user's tiles are not reloaded.
            await WriteToCache(null);
			_pendingAdditions.Clear();
			_lastUpdated = DateTime.MinValue;
			PerformAtomicListOperation(() => Items.Clear());
		}

		private void PerformAtomicListOperation(Action action)
		{
			// Wait blocks the calling thread. Calling this again from inside an operation
			// deadlocks, because the semaphore is not re-entrant.
			_listSemaphore.Wait();

			try
			{
				action.Invoke();
			}
			finally
			{
				_listSemaphore.Release();
			}
		}

		private async Task PerformAtomicListOperation(Func<Task> func)
		{
			// The lock is held across every await in func, including the insert delays.
			_listSemaphore.Wait();

			try
			{
				await func.Invoke();
			}
			finally
			{
				_listSemaphore.Release();
			}
		}
	}
}
