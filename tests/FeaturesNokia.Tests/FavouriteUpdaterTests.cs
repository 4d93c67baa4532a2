using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Features.Favourites;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private.Types.Relationships;
using Nokia.Music.Types;
using Tests.Shared;
using Xunit;

namespace FeaturesNokia.Tests
{
    public sealed class FavouriteUpdaterTests
    {
        [Fact]
        public async Task ASecondTapWhileTheAdditionIsPendingLeavesTheArtistFavourited()
        {
            var cache = new PendingFavouriteArtistsCache();
            var alerter = new RecordingAlerter();
            var updater = new FavouriteUpdater(cache, (IDispatcher)null, alerter);
            updater.Initialise("a103", "Blue Harbour");

            await updater.ToggleFavouriteCommand.ExecuteAsync(null);
            await updater.ToggleFavouriteCommand.ExecuteAsync(null);
            cache.CompleteAddition(new FavouriteArtistCacheItem("a103", "Blue Harbour", false, new Uri("http://none"), "u1"));

            Assert.Equal(new[] { "a103" }, cache.Requested);
            Assert.Equal(FavouriteType.UserFavourite, updater.FavouriteType);
            Assert.Equal(new[] { "Blue Harbour " + ArtistRelationshipChangeType.FavouriteAdded }, alerter.Changes);
            Assert.False(updater.FavouriteActionInProgress);
        }

        [Fact]
        public async Task RemovingAFavouriteTheServiceAcceptsReportsOneSuccess()
        {
            var item = new FavouriteArtistCacheItem("a103", "Blue Harbour", false, new Uri("http://none"), "u1");
            var cache = new FavouriteArtistsCache(FavouritesService(true), InterfaceFake<Nokia.Music.Features.IDispatcher>.With((name, args) => null), FavouriteStorage(item));
            await cache.Initialize(InterfaceFake<IUserId>.With((name, args) => "u1"));
            var outcomes = new List<string>();
            cache.RemovalSuccess += (sender, e) => outcomes.Add("removed " + e.CacheItem.Id);
            cache.RemovalFailure += (sender, e) => outcomes.Add("failed " + e.CacheItem.Id);

            Assert.True(cache.Remove(item));

            Assert.Equal(new[] { "removed a103" }, outcomes);
        }

        [Fact]
        public async Task AddingByNameLooksUpARelationshipTheServiceLeftOutByName()
        {
            var cache = new FavouriteArtistsCache(FavouritesService(false), InterfaceFake<Nokia.Music.Features.IDispatcher>.With((name, args) => null), FavouriteStorage());
            await cache.Initialize(InterfaceFake<IUserId>.With((name, args) => "u1"));
            var outcome = new TaskCompletionSource<string>();
            cache.AdditionSuccess += (sender, e) => outcome.TrySetResult("added " + e.CacheItem.Id);
            cache.AdditionFailure += (sender, e) => outcome.TrySetResult("failed " + e.FailurePoint);

            cache.AddByArtistName("Blue Harbour");

            Assert.Equal("added a103", await outcome.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public async Task AnArtistAddedWhileTheFavouritesAreRefreshedStaysFavourite()
        {
            var listingAsked = new TaskCompletionSource<bool>();
            var listing = new TaskCompletionSource<ListResponse<Relationship>>();
            IMusicClient service = FavouritesService(false);
            var refreshing = InterfaceFake<IMusicClient>.With((name, args) =>
            {
                if (name != "GetUserRelationshipsAsync")
                {
                    return typeof(IMusicClient).GetMethod(name).Invoke(service, args);
                }

                listingAsked.TrySetResult(true);
                return listing.Task;
            });
            var cache = new FavouriteArtistsCache(refreshing, InterfaceFake<Nokia.Music.Features.IDispatcher>.With((name, args) => null), FavouriteStorage());
            await cache.Initialize(InterfaceFake<IUserId>.With((name, args) => "u1"));
            await listingAsked.Task.WaitAsync(TimeSpan.FromSeconds(10));
            var added = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            cache.AdditionSuccess += (sender, e) => added.TrySetResult(true);

            cache.AddByArtistId("a103");
            await Task.WhenAny(added.Task, Task.Delay(1000));
            listing.SetResult(new ListResponse<Relationship>(HttpStatusCode.OK, new List<Relationship>(), 0, 40, 0, null));
            await added.Task.WaitAsync(TimeSpan.FromSeconds(10));

            Assert.Contains(cache, item => item.Id == "a103" && item.Visible);
        }

        [Fact]
        public async Task AFavouriteOnAPageTheRefreshCouldNotReadStaysInTheList()
        {
            var stored = new FavouriteArtistCacheItem("a103", "Blue Harbour", false, new Uri("http://none"), "u1");
            var firstPage = new List<Relationship> { new Relationship { Entity = new Artist { Id = "a104", Name = "Grey Field" } } };
            var paged = InterfaceFake<IMusicClient>.With((name, args) => (int)args[2] == 0
                ? Task.FromResult(new ListResponse<Relationship>(HttpStatusCode.OK, firstPage, 0, 40, 2, null))
                : Task.FromResult(new ListResponse<Relationship>(HttpStatusCode.ServiceUnavailable, new InvalidOperationException("unavailable"), null, null)));
            var cache = new FavouriteArtistsCache(paged, InterfaceFake<Nokia.Music.Features.IDispatcher>.With((name, args) => null), FavouriteStorage(stored));
            var finished = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            cache.BackgroundStatusChange += (sender, e) =>
            {
                if (e.Status == FavouriteBackgroundUpdateStatusEnum.Finished)
                {
                    finished.TrySetResult(true);
                }
            };

            await cache.Initialize(InterfaceFake<IUserId>.With((name, args) => "u1"));
            await finished.Task.WaitAsync(TimeSpan.FromSeconds(10));

            Assert.Equal(new[] { "a103", "a104" }, cache.Select(item => item.Id).OrderBy(id => id));
        }

        /// <summary>
        /// The music service with one artist, Blue Harbour (a103), listed as the user's favourite or not: adding a
        /// relationship by name is answered without the relationship, which the lookups by id or name then give.
        /// </summary>
        private static IMusicClient FavouritesService(bool favourited)
        {
            var relationship = new RelationshipResponse { IsArtistInCatalogue = true, Relationship = new Relationship { Entity = new Artist { Id = "a103", Name = "Blue Harbour" } } };
            var notFound = new Response<RelationshipResponse>(HttpStatusCode.NotFound, new InvalidOperationException("norelationship"), null, null);
            return InterfaceFake<IMusicClient>.With((name, args) =>
            {
                switch (name)
                {
                    case "GetUserRelationshipsAsync":
                        var listed = favourited ? new List<Relationship> { relationship.Relationship } : new List<Relationship>();
                        return Task.FromResult(new ListResponse<Relationship>(HttpStatusCode.OK, listed, 0, 40, listed.Count, null));
                    case "AddRelationshipAsync":
                        return Task.FromResult(new Response<RelationshipResponse>(HttpStatusCode.OK, relationship, null));
                    case "AddRelationshipForNameAsync":
                        return Task.FromResult(new Response<RelationshipResponse>(HttpStatusCode.OK, new RelationshipResponse { IsArtistInCatalogue = true }, null));
                    case "GetUserRelationshipAsync":
                        return Task.FromResult((string)args[1] == "a103" ? new Response<RelationshipResponse>(HttpStatusCode.OK, relationship, null) : notFound);
                    case "GetUserRelationshipForNameAsync":
                        return Task.FromResult((string)args[1] == "Blue Harbour" ? new Response<RelationshipResponse>(HttpStatusCode.OK, relationship, null) : notFound);
                }

                throw new NotSupportedException(name);
            });
        }

        private static IFavouriteStorageProvider FavouriteStorage(params FavouriteArtistCacheItem[] stored)
        {
            return InterfaceFake<IFavouriteStorageProvider>.With((name, args) =>
                name == "GetAsync" ? (object)Task.FromResult(new List<FavouriteArtistCacheItem>(stored)) : Task.FromResult(true));
        }

        /// <summary>
        /// The cache as the service leaves it while an addition is on its way: nothing is listed until the addition
        /// succeeds.
        /// </summary>
        private sealed class PendingFavouriteArtistsCache : ObservableCollection<FavouriteArtistCacheItem>, IFavouriteArtistsCache
        {
            public event EventHandler<FavouriteFailureEventArgs> AdditionFailure;

            public event EventHandler<FavouriteBatchOutcomeEventArgs> BatchOutcome;

            public event EventHandler<FavouriteSuccessEventArgs> AdditionSuccess;

            public event EventHandler<FavouriteFailureEventArgs> RemovalFailure;

            public event EventHandler<FavouriteSuccessEventArgs> RemovalSuccess;

            public event EventHandler<FavouriteBackgroundStatusEventArgs> BackgroundStatusChange;

            public List<string> Requested { get; } = new List<string>();

            public bool IsInitalized
            {
                get { return true; }
            }

            public FavouriteBackgroundUpdateStatusEnum BackgroundUpdating
            {
                get { return default(FavouriteBackgroundUpdateStatusEnum); }
            }

            public TimeSpan CacheRefreshPeriod { get; set; }

            public void AddByArtistId(string artistId)
            {
                this.Requested.Add(artistId);
            }

            public void AddByArtistName(string artistName)
            {
                this.Requested.Add(artistName);
            }

            public Task BatchAddByArtistIdAsync(List<string> artistIds, IUserId user)
            {
                return Task.CompletedTask;
            }

            public Task Initialize(IUserId user)
            {
                return Task.CompletedTask;
            }

            public void CompleteAddition(FavouriteArtistCacheItem item)
            {
                this.Add(item);
                this.AdditionSuccess?.Invoke(this, new FavouriteSuccessEventArgs(item));
            }
        }

        private sealed class RecordingAlerter : IFavouriteAlerter
        {
            public List<string> Changes { get; } = new List<string>();

            public void OnArtistNotFound()
            {
            }

            public void OnServiceError()
            {
            }

            public void OnLimitedNetworkError()
            {
            }

            public Task<bool> NeedToShowApprovalPrompt()
            {
                return Task.FromResult(false);
            }

            public Task CheckShowApprovalPrompt(string artistName)
            {
                return Task.CompletedTask;
            }

            public void ShowArtistFavouriteChange(string artistName, ArtistRelationshipChangeType artistRelationshipChangeType)
            {
                this.Changes.Add(artistName + " " + artistRelationshipChangeType);
            }
        }
    }
}
