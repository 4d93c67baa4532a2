/*
 * Actions an application launch can carry; Launch is the zero default value.
 */
namespace Nokia.DeviceHub.Service.Implementation
{
    public enum ApplicationActionType
    {
        Launch,
        SelectDestination,
        SearchDestination,
        SelectContact,
        ShuffleAll,
        Playlist
    }
}
