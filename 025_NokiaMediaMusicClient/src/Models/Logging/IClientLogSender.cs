using System.Threading.Tasks;

namespace Nokia.Media.MusicClient.Models.Logging
{
    /// <summary>
    /// Uploads client logs; call Initialise before SendLogs.
    /// </summary>
    public interface IClientLogSender
    {
        void Initialise();

        /// <summary>
        /// Sends the logs to the logging service.
        /// </summary>
        Task SendLogs();
    }
}
