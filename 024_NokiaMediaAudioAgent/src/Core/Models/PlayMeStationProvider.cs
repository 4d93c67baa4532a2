/*
 * Marks PlayMe stations as always needing a network connection.
 */
namespace Nokia.Media.AudioAgent.Core.Models
{
    public partial class PlayMeStationProvider : IStationProvider
    {
        public bool RequiresNetworkConnection
        {
            get
            {
                return true;
            }
        }
    }
}
