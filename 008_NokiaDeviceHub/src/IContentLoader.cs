/*
 * Declares two-stage asynchronous content loading, an asynchronous refresh and a synchronous
 * unload.
 */
using System.Threading.Tasks;


namespace Nokia.DeviceHub
{
    public interface IContentLoader
    {
        Task LoadInitial();
        Task LoadTheRest();
        Task RefreshContent();
        void UnloadContent();
    }

}
