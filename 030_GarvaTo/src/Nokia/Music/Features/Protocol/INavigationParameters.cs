/*
 * Navigation parameters for a page: the load mode, calls for going back and refreshing, and string
 * lookups by key, mode, id and name.
 */
namespace Nokia.Music.Features.Protocol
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
