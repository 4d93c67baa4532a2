/*
 * Declares the parameters a page receives: its load mode, calls that mark a back or refresh load,
 * and string lookups.
 */
using Nokia.Entertainment.Music.Client.Models.Application;

namespace Nokia.Music.Features.Navigation
{
    public interface INavigationParameters
    {
        PageLoadMode PageLoadMode { get; }
        void GoingBack();
        void Refresh();
        string TryGet(string key);
        string TryGetMode();
        string TryGetId();
        string TryGetName();
    }
}
