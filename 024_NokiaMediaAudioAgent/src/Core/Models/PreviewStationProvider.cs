/*
 * Provides radio tracks for preview stations from the injected repository. Nothing is prefetched,
 * and retrieval runs synchronously and returns an already completed task. RadioResult pairs a
 * retrieved value with a RadioError.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Data.Types;

namespace Nokia.Media.AudioAgent.Core.Models
{
    public class PreviewStationProvider : IStationProvider
    {
        [Inject]
        public IRadioDataRepositoryProvider DataRepository { get; set; }

        public bool RequiresNetworkConnection
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Ignores all arguments and returns a completed task, so awaiting it never waits.
        /// </summary>
        public Task PrefetchTracks(string stationId, int cacheSize, bool prefetchArtwork)
        {
            return Task.FromResult<object>(null);
        }

        public Task<RadioResult<List<IRadioTrackData>>> RetrieveTracks(string stationId, int numberToFetch, int index)
        {
            var list = DataRepository.Value.FetchTracks(stationId, index, numberToFetch).ToList();

            // fetch from the begining, if fetch index fail.
            if (!list.Any())
            {
                list = DataRepository.Value.FetchTracks(stationId, 0, numberToFetch).ToList();
            }

            return Task.FromResult<RadioResult<List<IRadioTrackData>>>(new RadioResult<List<IRadioTrackData>>(list));
        }
    }

    /// <summary>
    /// The error-only constructor leaves Value at default(T), which is null for lists. The
    /// value-only constructor sets Error to None.
    /// </summary>
    public class RadioResult<T>
    {
        public RadioResult(T result)
        {
            Error = RadioError.None;
            Value = result;
        }

        public RadioResult(RadioError error)
        {
            Error = error;
        }

        public RadioResult(T result, RadioError error)
        {
            Value = result;
            Error = error;
        }

        public RadioError Error { get; private set; }

        public T Value { get; private set; }
    }
}
