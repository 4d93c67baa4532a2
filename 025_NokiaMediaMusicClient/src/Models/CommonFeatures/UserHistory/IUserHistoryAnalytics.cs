using System.Threading.Tasks;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.Navigation;

namespace Nokia.Media.MusicClient.Models.CommonFeatures.UserHistory
{
    /// <summary>
    /// Turns the app's navigation and download notices into the user's history events for the music service.
    /// </summary>
    public interface IUserHistoryAnalytics
    {
        void RegisterEventGenerator(INavigating navigating);

        void RegisterEventGenerator(IDownloading downloading);

        /// <summary>Sends the events gathered so far.</summary>
        Task FlushAsync();
    }
}
