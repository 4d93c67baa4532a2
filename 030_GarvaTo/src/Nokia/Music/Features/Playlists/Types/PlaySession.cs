namespace Nokia.Music.Features.Playlists.Types
{
    /// <summary>
    /// A stored play session of a dynamic (seeded or shared) station, as the music database hands
    /// it out. Seeds holds the seed collection in its serialised form.
    /// </summary>
    public class PlaySession
    {
        public string SessionId { get; set; }

        public string UserId { get; set; }

        public string Seeds { get; set; }

        public string ShareId { get; set; }

        public string Name { get; set; }
    }
}
