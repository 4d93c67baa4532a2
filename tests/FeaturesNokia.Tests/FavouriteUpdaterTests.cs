using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Nokia.Music.Features.Favourites;
using Nokia.Music.Features.Platform;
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
