namespace GarvaTo.Features.Playlists.Types
{
    /// <summary>
    /// A stored radio play session: the station's seeds (as JSON), the user and share it belongs
    /// to, its name and the hash of the seeds' parameters.
    /// </summary>
    public class PlaySession
    {
        public string SessionId { get; set; }

        public string UserId { get; set; }

        public string Seeds { get; set; }

        public string ShareId { get; set; }

        public string Name { get; set; }

        public string ParamHash { get; set; }
    }
}
