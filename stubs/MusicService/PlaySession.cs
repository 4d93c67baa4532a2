// Stand-in for the music service: one running play session.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace MusicService
{
    /// <summary>
    /// The tracks a session plays, in order, its name and where its last page began.
    /// </summary>
    public sealed class PlaySession
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<JObject> Tracks { get; set; }

        public int Position { get; set; }
    }
}
