/*
 * Lists the radio station kinds Mix, Create and PlayMe.
 */
namespace GarvaTo.Features.Playlists
{
    public enum RadioStationKind
    {        
        Mix,
        Create,
        PlayMe,
    }
}
