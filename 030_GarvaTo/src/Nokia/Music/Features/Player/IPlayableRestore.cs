/*
 * Stores a playable asynchronously, restores it later, or removes what was stored.
 */
using Nokia.Music.Features.Playables;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Player
{
    public interface IPlayableRestore
    {
        Task RemoveAsync();
        Task<IPlayable> RestoreAsync();
        Task StoreAsync(IPlayable playable);
    }
}
