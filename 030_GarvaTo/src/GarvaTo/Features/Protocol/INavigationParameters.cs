/*
 * Page navigation data: the load mode, calls that mark going back or refresh, and string lookups
 * by key.
 */
namespace GarvaTo.Features.Protocol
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
