namespace Nokia.Music.Features.Lyrics
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Nokia.Music.Features.Platform;
    using Nokia.Music.Private.Serialisation;
    using Nokia.Music.Private.Types.Lyrics;

    /// <summary>
    /// Cache of the lyrics served for earlier requests, keyed on the request. The last non-empty
    /// response is also saved, so it is served again after a restart without a service call.
    /// </summary>
    internal sealed class LyricCache
    {
        private const string FileName = "LastSyncedLyric.dat";

        private readonly IMusicClient _apiClient;

        private Dictionary<LyricsRequest, LyricsResponse> _cache;

        private Guid _currentRequestId;

        private LyricsRequest _lastLyricsRequest;

        private ISerialiser _serialiser = new NullSerialiser();

        internal LyricCache(IMusicClient apiClient)
        {
            this._apiClient = apiClient;
        }

        /// <summary>
        /// Tells whether the request is the one last served and its lyrics are showing
        /// (<paramref name="state"/> neither Unavailable nor Uninitialised). With
        /// <paramref name="ignoreEntitlement"/>, a valid request matches on entity id, artist and
        /// track alone.
        /// </summary>
        internal bool IsCurrentLoadedLyrics(LyricsRequest request, LyricsState state, bool ignoreEntitlement)
        {
            bool shown = state != LyricsState.Unavailable && state != LyricsState.Uninitialised;
            if (ignoreEntitlement && request.IsValid && this._lastLyricsRequest != null)
            {
                return shown
                    && request.EntityId == this._lastLyricsRequest.EntityId
                    && request.ArtistName == this._lastLyricsRequest.ArtistName
                    && request.TrackName == this._lastLyricsRequest.TrackName;
            }

            return shown && request == this._lastLyricsRequest;
        }

        /// <summary>
        /// Gets the lyrics for a request from the cache, else from the service.
        /// </summary>
        /// <returns>The response; an empty one when the service has none or fails, and null when a
        /// newer request superseded this one.</returns>
        internal async Task<LyricsResponse> GetLyrics(LyricsRequest request, bool isUserSignedIn)
        {
            if (this._cache == null)
            {
                this._cache = new Dictionary<LyricsRequest, LyricsResponse>();
                SerialisedLyrics saved = await this._serialiser.LoadAsync<SerialisedLyrics>(FileName);
                if (saved != null && saved.Request != null && saved.Response != null)
                {
                    this._cache[saved.Request] = saved.Response;
                }
            }

            // Only the lyrics of the latest request stay saved.
            await this._serialiser.DeleteAsync(FileName, false);
            this._lastLyricsRequest = request;

            LyricsResponse result;
            if (!this._cache.TryGetValue(request, out result))
            {
                Guid requestId = Guid.NewGuid();
                this._currentRequestId = requestId;
                Response<LyricsResponse> lyrics = await this._apiClient.GetLyricsAsync(request.TrackName, request.ArtistName, request.DurationInSeconds, request.EntityId, isUserSignedIn, requestId);
                if (this._currentRequestId != requestId)
                {
                    return null;
                }

                if (lyrics != null && lyrics.Succeeded)
                {
                    result = lyrics.Result;
                }
            }

            if (result == null)
            {
                return new LyricsResponse();
            }

            this._cache[request] = result;
            if (!result.IsEmpty())
            {
                await this._serialiser.SaveAsync(FileName, new SerialisedLyrics(request, result));
            }

            return result;
        }

        internal void EnableSerialisation(ISerialiser serialiser)
        {
            this._serialiser = serialiser;
        }
    }
}
