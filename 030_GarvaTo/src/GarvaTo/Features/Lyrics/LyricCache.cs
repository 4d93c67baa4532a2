using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.Lyrics;
using Nokia.Music;

namespace GarvaTo.Features.Lyrics
{
    /// <summary>
    /// Cache of previously served lyric requests keyed on the request with value of the service response.
    /// </summary>
    internal sealed class LyricCache
    {
        private const string FileName = "LastSyncedLyric.dat";
        private Dictionary<LyricsRequest, LyricsResponse> _cache;
        private Guid _currentRequestId;
        private LyricsRequest _lastLyricsRequest;
        private bool _isInitialised;
        private ISerialiser _serialiser = new NullSerialiser();

        #region Constructors
        internal LyricCache(IMusicClient apiClient)
        {
            AsyncApiClient = apiClient;            
        }
        #endregion

        internal IMusicClient AsyncApiClient { private get; set; }

        /// <summary>
        /// Runs once; the cache starts with at most the one saved response from the last session.
        /// </summary>
        private async Task InitialiseCacheAsync()
        {
            if (!_isInitialised)
            {
                _cache = new Dictionary<LyricsRequest, LyricsResponse>();
                var serialised = await _serialiser.LoadAsync<SerialisedLyrics>(FileName);
                if (serialised != null)
                {
                    _cache[serialised.Request] = serialised.Response;
                }
                _isInitialised = true;
            }
        }

        /// <summary>
        /// With ignoreEntitlement, a valid request matches on entity id, artist and track only, so
        /// other request fields may differ. Otherwise the request must equal the last one. Either
        /// way a state of Unavailable or Uninitialised never counts as loaded.
        /// </summary>
        internal bool IsCurrentLoadedLyrics(LyricsRequest request, LyricsState state, bool ignoreEntitlement)
        {
            if (ignoreEntitlement && request.IsValid && _lastLyricsRequest != null)
            {
                return (request.EntityId == _lastLyricsRequest.EntityId
                    && request.ArtistName == _lastLyricsRequest.ArtistName
                    && request.TrackName == _lastLyricsRequest.TrackName)
                    && (state != LyricsState.Unavailable && state != LyricsState.Uninitialised);
            }
            return request == _lastLyricsRequest && (state != LyricsState.Unavailable && state != LyricsState.Uninitialised);
        }
        /// <summary>
        /// Gets the lyric response for a request. Uses the entity id, title and artist. If a match
        /// is found in the cache then it's returned, otherwise a request is made to the service.
        /// </summary>
        /// <param name="request">A lyric to retrieve lyric.</param>
        /// <param name="isUserSignedIn">True if the user has a subscription to the content</param>
        /// <returns>A LyricResponse for the request or an empty LyricResponse.</returns>
        internal async Task<LyricsResponse> GetLyrics(LyricsRequest request, bool isUserSignedIn)
        {
            await InitialiseCacheAsync();
            // The saved file is removed on every call and only written back below when a non-empty
            // result is found.
            await _serialiser.DeleteAsync(FileName, false);
            
            // Recorded before the fetch, so IsCurrentLoadedLyrics reflects this request even while
            // it is still loading.
            _lastLyricsRequest = request;
            LyricsResponse result = null;
            if (!_cache.ContainsKey(request))
            {
                // A fresh id per fetch lets an older reply be told apart from the newest one.
                _currentRequestId = Guid.NewGuid();
                var lyrics = await AsyncApiClient.GetLyricsAsync(request.TrackName, request.ArtistName, request.DurationInSeconds, request.EntityId, isUserSignedIn, _currentRequestId);
                // A reply carrying another id belongs to a superseded request and is dropped with
                // null, not cached.
                if (lyrics != null && lyrics.RequestId != _currentRequestId)
                {
                    return null;
                }
                if (lyrics != null && lyrics.Succeeded && lyrics.Result != null)
                {
                    result = lyrics.Result;
                }
            }
            else
            {
                result = _cache[request];
            }

            if (result != null)
            {
                // Empty responses are still cached, so the same request is not fetched again, but
                // they are never saved.
                _cache[request] = result;
                if (!result.IsEmpty())
                {
                    await _serialiser.SaveAsync(FileName, new SerialisedLyrics(request, result));
                }
            }
            else
            {
                // Failed or missing replies give an empty response rather than null.
                result = new LyricsResponse();
            }
            return result;
        }
        
        internal void EnableSerialisation(ISerialiser serialiser)
        {
            _serialiser = serialiser;
        }
    }
}
