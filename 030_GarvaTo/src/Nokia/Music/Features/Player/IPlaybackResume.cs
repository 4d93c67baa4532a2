/*
 * Declares storing the playback session and resuming it, with success reported.
 */
using System.Threading.Tasks;

namespace Nokia.Music.Features.Player
{
    public interface IPlaybackResume
    {
        Task<bool> ResumeAsync();

        Task StoreAsync();
    }
}
