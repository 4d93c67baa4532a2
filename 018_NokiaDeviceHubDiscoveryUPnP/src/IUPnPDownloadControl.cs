/*
 * Contract that decides, per M-SEARCH reply, whether a download should happen.
 */
namespace Nokia.DeviceHub.Discovery.UPnP
{
    public interface IUPnPDownloadControl
    {
        bool ShouldDownload(IMSearchResponse response);
    }
}
