/*
 * Declares an asynchronous home view fetch, with a being-fetched event and a fetched event that
 * carries PanoramaEventArgs.
 */
using System;
using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Panorama
{
    public interface IPanoramaModel
    {
        event EventHandler HomeViewBeingFetched;

        event EventHandler<PanoramaEventArgs> HomeViewFetched;

        Task FetchHomeViewAsync();
    }
}
